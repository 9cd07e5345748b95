/*
 * One row of the Json/RoleRelation table: a role ID and its relation codes.
 */
using UnityEngine;
using System.Collections.Generic;
using MyNet;
using SimpleJSON;

public class RoleRelation
{
	public int ID;
	public List<int> Relation;
}

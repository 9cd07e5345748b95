/*
 * Plain data classes for obstacle configuration: per-obstacle settings, obstacle sets and their
 * selection probabilities, conflict lists, ObsType limits, reverse-lane sets, and a serializable
 * id-to-prefab pairing. Apart from a few accessors they hold public fields only. ObstacleSetUsing
 * adds a cursor that walks an ObstacleSet's Obstacles list.
 */
using System.Collections.Generic;

public class Obstacle
{
		public Obstacle ()
		{
		}

		public int ID;
		public int ObstacleID;
		public string DES;
		public float Speed;
		public int Action;

		///<summary>
		///第几位queck操作(-1,代表不可)
		///
		/// </summary>
		public int QTEType;

		public bool IsItem;
		public int Length;


		/// <summary>
		/// 运动轨迹的标示
		/// 第几个路线(没有就-1)
		/// </summary>
		public int PathType;

		public bool IsMovable ()
		{
				// Any positive speed counts as moving; zero or negative means static.
				return this.Speed > 0;
		}

		/// <summary>
		/// 可碰撞(0 不能碰撞-1 可以碰撞)
		/// </summary>
		public int CanTouch;

		/// <summary>
		/// 能否透视射线(0 不可以-1 可以)
		/// </summary>
		public int BeamDistance;

		public bool IsBeam ()
		{
				// True only for positive values; 0 and negatives give false.
				return this.BeamDistance > 0;
		}

		/// <summary>
		/// 自转(0 不可以-1 可以)
		/// </summary>
		public int SelfRotate;

		public bool IsSelfRotate ()
		{
				return this.SelfRotate > 0;
		}

		/// <summary>
		/// 自转方向(("x","y","z"))
		/// </summary>
		public string SelfRotateAxis;

		public UnityEngine.Vector3 GetSelfRotateAxis ()
		{
				// Expects text like "(0,1,0)", which yields (0, 1, 0). Each entry goes through
				// int.Parse, so a non-integer component throws a FormatException, and text without
				// both parentheses throws here.
				if (SelfRotateAxis.StartsWith ("(") && SelfRotateAxis.EndsWith (")")) {
						string[] axis = this.SelfRotateAxis.Substring (1, SelfRotateAxis.Length - 2).Split (',');
						return new UnityEngine.Vector3 (int.Parse (axis [0]), int.Parse (axis [1]), int.Parse (axis [2]));
				}
				throw new System.Exception ("GetSelfRotateAxis Error");
		}

		/// <summary>
		/// 掉落类型(1 爆出updown-2 stickLeftRight)
		/// </summary>
		public int BumpType;

		/// <summary>
		/// 掉落轨迹array[1000,-1000,1500]
		/// </summary>
		public List<int> BumpPath;

		/// <summary>
		/// 增加型
		/// </summary>
		public int ObsType;

		/// <summary>
		/// 作用量
		/// </summary>
		public float ObsTypeValue;

		/// <summary>
		/// 预计提前时间
		/// </summary>
		public float PreSetupTime;
}

public enum ObstacleInSceneType
{
		None	,
		Obstacle,
		Player,
		Left,
		Middle,
		Right
}
/// <summary>
/// Pairs an obstacle id with its ObstacleInSceneType.
/// </summary>
public class ObstacleTag
{
		public ObstacleTag (int id, ObstacleInSceneType obsInSceneType)
		{
				this.Id = id;
				this.ObsInSceneType = obsInSceneType;
		}

		public int Id;

		public ObstacleInSceneType ObsInSceneType;
}

public class ObstacleInScene
{
		public Obstacle obstacle;

		public float distance;
}

public class ObstacleSet
{
		public ObstacleSet ()
		{
		}
		
		public int ID;
		public float StarStoneRefreshProbability;
		public List<int> Obstacles;
}

/// <summary>
/// This object save the obstacleSet BeIngUsing by obstacleSetGen
/// </summary>
public class ObstacleSetUsing
{
		public ObstacleSetUsing (ObstacleSet obstacleSet)
		{
				this.obstacleSet = obstacleSet;
		}

		/// <summary>
		/// for upper using
		/// </summary>
		public ObstacleSet obstacleSet;

		public int willToUseObstacleIndex = 0;

		public bool IsComplete ()
		{
				// Obstacles alternates ids and gaps: id, gap, id, gap, id. Ids sit at positions
				// 2i, so the set is used up once 2i runs past the end; with 5 entries, indices 0–2
				// are valid and 3 is complete.
				return 2 * this.willToUseObstacleIndex + 1 > this.obstacleSet.Obstacles.Count;
		}

		public float GetGapDistance ()
		{
				// The gap stored just before obstacle i sits at position 2i − 1, so this needs i ≥
				// 1; the int is returned as a float.
				return this.obstacleSet.Obstacles [2 * this.willToUseObstacleIndex - 1];
		}

		public int GetObstacleID ()
		{
				return this.obstacleSet.Obstacles [2 * this.willToUseObstacleIndex];
		}

		public void MoveNext ()
		{
				this.willToUseObstacleIndex++;
		}
}

public class ObstacleProbability
{
		public ObstacleProbability ()
		{
		}

		public int ID;
		public int ObstacleSetID;
		public float Probability;
}

/// <summary>
/// class to save conflting of obstacles
/// </summary>
public class Conflicting
{
		public Conflicting ()
		{
		}

		public int ID;

		public List<int> ConflictingObstacles;

}

public class ObsType
{
		public ObsType ()
		{
		}
		
		public int ID;
	
		public float LimitValue;
		
		public float ReduceValue;
}

/// <summary>
/// ObstaclePrefab used by ObstacleItem;
/// </summary>
[System.Serializable]
public class ObstaclePrefab
{
		public ObstaclePrefab (int id, string des, UnityEngine.GameObject prefab)
		{
				this.ID = id;
				this.Des = des;
				this.prefab = prefab;
		}

		public int ID;
		public string Des;
		public UnityEngine.GameObject prefab;
}


/// <summary>
/// 逆向配置表
/// </summary>
public class BackObstacleSet
{
	public int ID;
	public int ObstacleLeft;
	public int ObstacleMiddle;
	public int ObstacleRight;
	public float Probability;
}

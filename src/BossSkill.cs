/*
 * Configuration record for a boss fight: difficulty, rewards, hit points, time limit, and per-lane
 * obstacle lists with alternation values. It has only public fields and an empty constructor, so
 * the lists stay null until assigned.
 */
using System.Collections.Generic;

public class BossSkill
{
		public BossSkill ()
		{
		}

		public int  ID;
		public int  BossID;
		public int  Difficulty;
		public int  KillRewards;
		public int  BossHp;
		public int  VictoryMode;
		public float TimeLimit;

		public List<int> LeftObstacle;
		public List<int> MiddleObstacle;
		public List<int> RightObstacle;
		public float LeftAlternation;
		public float MiddleAlternation;
		public float RightAlternation;
		
		///新的配置参数
		public float F_ChangeSideProbability;
		public float B_ChangeSideProbability;
		
		/// <summary>
		/// 冲撞交替变化量
		/// </summary>
		public float BackAlternation;
		
		/// <summary>
		/// 障碍物
		/// </summary>
		public List<int> BackObstacle;
		
		/// <summary>
		/// 持续时间
		/// </summary>
		public float BackDuration;
}

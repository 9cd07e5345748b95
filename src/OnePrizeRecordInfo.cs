/*
 * Plain data record for one prize-wheel draw, holding a name, a time string and a count, set by
 * the constructor and changeable through properties.
 */
using UnityEngine;
/// <summary>
/// 转盘抽奖记录
/// </summary>
public class OnePrizeRecordInfo
{

	public OnePrizeRecordInfo(string name, string time, int num){

		_name = name;
		_time = time;
		_num = num;
	
	}

	string _name;
	string _time;
	int	   _num;

	public string name{
		get{
			return _name;
		}
		set{
			_name = value;
		}
	}	

	public string time{
		get{
			return _time;
		}
		set{
			_time = value;
		}
	
	}

	public int num{
		get{
			return _num;
		}
		set{
			_num = value;
		}
	}
}

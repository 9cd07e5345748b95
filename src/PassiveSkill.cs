/*
 * A singleton with no state, created on first use. It reads passive bonuses from the ReadAllTables
 * data, using the ids of the currently selected pet, role, ride and clothes. Each method reads the
 * current selection every time it is called, so results follow equipment changes at once. Switches
 * with an unlisted type return 0.
 */
using UnityEngine;
using ALLGameTables;

public class PassiveSkill {
	public PassiveSkill (){
	}
	public static PassiveSkill _instance;
	public static PassiveSkill Instance{
		get{
			if(_instance == null){
				_instance = new PassiveSkill();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Pet skill duration scaled by the role's bonus. For example, a base of 10 with an add of 0.2
	/// gives 10 × 1.2 = 12.
	/// </summary>
	public float GetPetSkillTime(){
		return ALLGameTables.ReadAllTables.Instance.GetPetSki1lTime(Pet.curPetID) * (1+ALLGameTables.ReadAllTables.Instance.GetPetSkillTimeAdd(Role.curRoleID));
	}
	/// <summary>
	/// The cooldown is scaled the same way: the pet's base time × (1 + the role's addition).
	/// </summary>
	public float GetPetSkillCDTime(){
		return ALLGameTables.ReadAllTables.Instance.GetPetSki1lCDTime(Pet.curPetID) * (1+ALLGameTables.ReadAllTables.Instance.GetPetSkilCDTimeAdd(Role.curRoleID));
	}
	/// <summary>
	/// Combo bonuses come from the ride only.
	/// </summary>
	public float ComboTimeAdd(){
		return ALLGameTables.ReadAllTables.Instance.GetComboTimeAdd(Ride.curRideID);
	}
	public float ComboSpeedAdd(){
		return ALLGameTables.ReadAllTables.Instance.GetComboSpeedAdd(Ride.curRideID);
	}
	/// <summary>
	/// The per-km score bonus comes straight from the current ride's table entry.
	/// </summary>
	public float GetThousandPassiveScore(){
		float passiveScore = 0;
		passiveScore = ALLGameTables.ReadAllTables.Instance.GetScorePerKm(Ride.curRideID);
		return passiveScore;
	}
	public float GetCloundPassiveScore(){
		float passiveScore = 0;
		passiveScore = ALLGameTables.ReadAllTables.Instance.GetCloudScoreAdd(Ride.curRideID);
		return passiveScore;
	}
	/// <summary>
	/// Coin type 1 adds the small-coin bonus to the all-coin bonus. Type 5 adds the middle-coin
	/// bonus. Type 10 gets only the all-coin bonus, and any other value returns 0.
	/// </summary>
	public float GetCoinPassiveScore(int coinType){
		float passiveScore = 0;
		switch(coinType){
		case 1:
			passiveScore = ALLGameTables.ReadAllTables.Instance.GetAllCoinScoreAdd(Ride.curRideID) + ALLGameTables.ReadAllTables.Instance.GetSmallCoinScoreAdd(Ride.curRideID);
			break;
		case 5:
			passiveScore = ALLGameTables.ReadAllTables.Instance.GetAllCoinScoreAdd(Ride.curRideID) + ALLGameTables.ReadAllTables.Instance.GetMiddleCoinScoreAdd(Ride.curRideID);
			break;
		case 10:
			passiveScore = ALLGameTables.ReadAllTables.Instance.GetAllCoinScoreAdd(Ride.curRideID);
			break;
		}
		return passiveScore;
	}
	public float GetHitAwayRoadblockScore(){
		float passiveScore = 0;
		passiveScore = ALLGameTables.ReadAllTables.Instance.GetObstacleCollisionScoeAdd(Ride.curRideID);
		return passiveScore;
	}
	public float GetBossPassiveScore(){
		float passiveScore = 0;
		passiveScore = ALLGameTables.ReadAllTables.Instance.GetBossScoreAdd(Ride.curRideID);
		return passiveScore;
	}
	/// <summary>
	/// Sums one bonus type over the head, cloth and pants ids. Sprint, Collect and AngelWing each
	/// use their own table getter, and any other BuffType returns 0.
	/// </summary>
	public float GetPveSkillPassiveTime(BuffType skillType){
		float pveSkillTime = 0;
		switch(skillType){
		case BuffType.Sprint:
			pveSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVESprintTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVESprintTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVESprintTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case BuffType.Collect:
			pveSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVEMagnetTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVEMagnetTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVEMagnetTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case BuffType.AngelWing:
			pveSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVEWingTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVEWingTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVEWingTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		}
		return pveSkillTime;
	}
	/// <summary>
	/// Uses the local player's head, cloth and pants. The skill ids map to the same getters as in
	/// GetOtherPvpSkiilPassiveTime, so a change to one switch needs the same change in the other.
	/// </summary>
	public float GetMyPvpSkiilPassiveTime(int skillType){
		float myPvpSkillTime = 0;
		switch(skillType){
		case 810:
			myPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPSanyecaoTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPSanyecaoTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPSanyecaoTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case 806:
			myPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPXueqiuTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPXueqiuTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPXueqiuTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case 802:
			myPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPUFOTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPUFOTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPUFOTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case 805:
			myPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPRevertTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPRevertTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPRevertTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case 809:
			myPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPSpeedUPTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPSpeedUPTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPSpeedUPTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		case 807:
			myPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPDefensiveShieldTimeAdd(PlayerClothData.Role_CurHeadId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPDefensiveShieldTimeAdd(PlayerClothData.Role_CurClothId)
					+ALLGameTables.ReadAllTables.Instance.GetPVPDefensiveShieldTimeAdd(PlayerClothData.Role_CurPantsId);
			break;
		}
		return myPvpSkillTime;
	}
	/// <summary>
	/// Same sum as the local version, but for equipment ids that the caller passes in.
	/// </summary>
	public float GetOtherPvpSkiilPassiveTime(int skillType, int headid, int clothid, int pantsid){
		float otherPvpSkillTime = 0;
		switch (skillType) {
		case 810:
			otherPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPSanyecaoTimeAdd (headid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPSanyecaoTimeAdd (clothid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPSanyecaoTimeAdd (pantsid);
			break;
		case 806:
			otherPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPXueqiuTimeAdd (headid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPXueqiuTimeAdd (clothid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPXueqiuTimeAdd (pantsid);
			break;
		case 802:
			otherPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPUFOTimeAdd (headid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPUFOTimeAdd (clothid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPUFOTimeAdd (pantsid);
			break;
		case 805:
			otherPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPRevertTimeAdd (headid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPRevertTimeAdd (clothid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPRevertTimeAdd (pantsid);
			break;
		case 809:
			otherPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPSpeedUPTimeAdd (headid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPSpeedUPTimeAdd (clothid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPSpeedUPTimeAdd (pantsid);
			break;
		case 807:
			otherPvpSkillTime = ALLGameTables.ReadAllTables.Instance.GetPVPDefensiveShieldTimeAdd (headid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPDefensiveShieldTimeAdd (clothid)
				+ ALLGameTables.ReadAllTables.Instance.GetPVPDefensiveShieldTimeAdd (pantsid);
			break;
		}
		return otherPvpSkillTime;
	}
	/// <summary>
	/// An integer energy bonus taken from the current ride.
	/// </summary>
	public int PVEAllfruitItemAddEnergy(){
		int pveAllfruitAddEnergy = 0;
		pveAllfruitAddEnergy = ALLGameTables.ReadAllTables.Instance.AllfruitCoinAddEnergyForPVE(Ride.curRideID);
		return pveAllfruitAddEnergy;
	}
	/// <summary>
	/// Scored by pet. Each fruit type adds the general fruit bonus to its own specific bonus, and
	/// any other item type returns 0.
	/// </summary>
	public float GetFruitCoinPassiveScore(Item.TypeItem coinType){
		float passiveScore = 0;
		switch(coinType){
		case Item.TypeItem.ScoreCoin1:
			passiveScore = ALLGameTables.ReadAllTables.Instance.AllfruitItemScoreAddForPVE(Pet.curPetID) + ALLGameTables.ReadAllTables.Instance.WatermelonItemScoreAdd(Pet.curPetID);
			break;
		case Item.TypeItem.ScoreCoin2:
			passiveScore = ALLGameTables.ReadAllTables.Instance.AllfruitItemScoreAddForPVE(Pet.curPetID) + ALLGameTables.ReadAllTables.Instance.OrangeItemScoreAdd(Pet.curPetID);
			break;					  
		case Item.TypeItem.ScoreCoin3:
			passiveScore = ALLGameTables.ReadAllTables.Instance.AllfruitItemScoreAddForPVE(Pet.curPetID) + ALLGameTables.ReadAllTables.Instance.KiwiItemScoreAdd(Pet.curPetID);
			break;
		}
		return passiveScore;
	}
}

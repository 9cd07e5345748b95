/*
 * A one-time road trigger. For vine, sink and fly roads, it puts ScenePath into or out of
 * vine-road mode, then plays a sound and deactivates itself.
 */
using UnityEngine;

public class SpecialRoadTrigger : MonoBehaviour
{
    public ROAD_TYPE _roadType;
    public bool _enter = false;	
    public SpecialRoadTrigger(){
        
    }
	
    public virtual void OnTriggerEnter(Collider other){
        // Colliders named exactly Magnet are ignored, and the trigger stays active for them.
        if(other.name.CompareTo("Magnet")==0)
            return;

        // _enter sets the direction, and all three road types share one EnterVineRoad/ExitVineRoad
        // pair.
        if(_enter){
            switch(_roadType){
                case ROAD_TYPE.ROAD_VINE:
                case ROAD_TYPE.ROAD_SINK:
                case ROAD_TYPE.ROAD_FLY:
    				ScenePath.Instance.EnterVineRoad();
                    break;
                default:break;
            }
        }else{
            switch(_roadType){
                case ROAD_TYPE.ROAD_VINE:
                case ROAD_TYPE.ROAD_SINK:
                case ROAD_TYPE.ROAD_FLY:
                    ScenePath.Instance.ExitVineRoad();
                    break;
                default:break;
            }
        }

        // Runs for every collider except Magnet, including road types that are not handled above.
        // Deactivating the object stops any further triggers.
        SoundManager.instance.PlayingSound("TransmitOut");
        gameObject.SetActive(false);
    }
}

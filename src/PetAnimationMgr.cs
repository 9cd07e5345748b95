/*
 * Makes a pet follow the player and hop on request. setPlayerPetTarget and setPlayer must both run
 * before the first Update, which reads PetParent, PlayerPetTarget and PlayerObject every frame.
 * Each frame the parent is eased toward the target and turned to match the player. doJump starts a
 * small state machine that waits for the pet to reach the recorded jump point along z, then moves
 * it up and down under gravity until it lands.
 */
using UnityEngine;

public class PetAnimationMgr : MonoBehaviour
{
    public GameObject _effectPet;
    Animator m_anim;
    PetStatus m_status;
    PetDirStatus m_dir = PetDirStatus.HORIZONTAL;
    PetJumpStatus m_jump_status;

    float Gravity = -22.0f;
    float _jumpSpeed = 10.0f;
    float _Speed = 20.0f;
    float _SpeedX = 10.0f;
    float _SpeedY = 20.0f;
    Vector3 m_jumpPosition = Vector3.zero;

    GameObject PetParent;
    GameObject PlayerPetTarget;
    GameObject PlayerObject;
    public bool isInWaitingRoom=false;
    public static PetAnimationMgr Instance;
    public void setPlayerPetTarget(GameObject target)
    {
        PetParent = transform.parent.gameObject;
        PlayerPetTarget = target;
        // Snaps the parent onto the target so following starts from zero distance.
        PetParent.transform.position =PlayerPetTarget.transform.position;
    }
    public void setPlayer(GameObject player)
    {
        PlayerObject = player;
    }
    void Awake()
    {
        Instance = this;
        this.m_anim = GetComponent<Animator>();       
    }

    void Start()
    {
    }

    public void doJump()
    {
        // A call during a jump does not restart it; the jump point and speed are kept and only the
        // animator state is set again.
        if (this.m_status != PetStatus.JUMP)
        {
            m_jumpPosition = PlayerObject.transform.position;
            this.m_status = PetStatus.JUMP;
            this.m_jump_status = PetJumpStatus.RUN_TO_JUMP_POS;
            this._jumpSpeed = 8;
        }
        this.m_anim.SetInteger("State", 1);
    }
    #region Movement
    public void UpdateAnimationState()
    {
        if (isInWaitingRoom)
        {
            Vector3 direction = PlayerPetTarget.transform.position;
            PetParent.transform.rotation = PlayerObject.transform.rotation;           
            _Speed = 2f ;
            // Fixed rate in the waiting room: at deltaTime 0.02 the parent covers 4% of the
            // remaining gap per frame.
            PetParent.transform.position = Vector3.Lerp(PetParent.transform.position, direction, _Speed * Time.deltaTime);
            return;
        }
        Vector3 dir = PlayerPetTarget.transform.position;
        PetParent.transform.rotation = PlayerObject.transform.parent.rotation;
        float dis = Vector3.Distance(PetParent.transform.position, dir);
        // Using the distance as the speed makes the Lerp fraction distance times deltaTime, so a
        // farther pet catches up faster: 5 units at deltaTime 0.02 gives 0.1, a 0.5-unit step;
        // once the product reaches 1, Lerp clamps and the parent snaps onto the target.
        _Speed = dis;
        PetParent.transform.position = Vector3.Lerp(PetParent.transform.position, dir, _Speed * Time.deltaTime);

        switch (this.m_status)
        {
            case PetStatus.JUMP:
                switch (m_jump_status)
                {
                    case PetJumpStatus.RUN_TO_JUMP_POS:
                        if (transform.position.z >= m_jumpPosition.z)
                        {
                            this.m_anim.SetInteger("State", 1);
                            m_jump_status = PetJumpStatus.JUMP;
                        }
                        break;
                    case PetJumpStatus.JUMP:                     
                        this.transform.localPosition = this.transform.localPosition + new Vector3(0, this._jumpSpeed * Time.deltaTime, 0);
                        if (this._effectPet)
                        {
                            this._effectPet.transform.localPosition = this._effectPet.transform.localPosition + new Vector3(0, this._jumpSpeed * Time.deltaTime, 0);
                        }
                        // Upward speed starts at 8 and drops by 22 per second, so the hop peaks
                        // near 8*8/(2*22) ≈ 1.45 units and lasts about 0.73 s; the effect object
                        // rises and falls by the same amounts.
                        this._jumpSpeed += Time.deltaTime * Gravity;
                        if (this.transform.localPosition.y < 0.1f)
                        {
                            // Below 0.1 counts as landed: height is snapped to 0 for the pet and
                            // its effect, and the state returns to running.
                            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 0, this.transform.localPosition.z);
                            if (this._effectPet)
                            {
                                this._effectPet.transform.localPosition = new Vector3(this._effectPet.transform.localPosition.x, 0, this._effectPet.transform.localPosition.z);
                            }
                            m_jump_status = PetJumpStatus.NONE;
                            m_status = PetStatus.RUN;
                            this.m_anim.SetInteger("State", 0);
                        }
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    #endregion

    // Update is called once per frame
    void Update()
    {
        UpdateAnimationState();

        AnimatorStateInfo info0 = m_anim.GetCurrentAnimatorStateInfo(0);
        float speed = info0.normalizedTime; 
        // Apart from the jump state machine, State is reset to 0 once the jump clip has played
        // through (normalized time at least 1).
        if (this.m_anim.GetCurrentAnimatorStateInfo(0).IsName("jump")&&speed>=1.0F)
        {
            this.m_anim.SetInteger("State", 0);
        }
    }
}

/*
 * Scripts a zombie that opens an elevator door, turns toward the user and runs forward, and that
 * can be switched to eating in place. Start schedules zombieOpenDoor after 5 s, which invokes
 * startLookAtUser at +1 s and startRun at +1.5 s. Each frame, Update moves the zombie along its
 * forward at mSpeed.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
    public AudioClip eatting;
    public AudioClip audcli;
    private float mSpeed;

    private bool _LookAtUser; 
    public Transform positionUser;
    private string nameAnimationAttack = "Zombie_attack02"; 
    private string nameAnimationRun = "ZombieRun";
    private string nameAnimationEat = "ZombieEat";
    private bool stopAction;
    public ManagerElevator _ManagerElevator; 

    private float mVolume = 1f;

    // Use this for initialization
    void Start() {

        Invoke("zombieOpenDoor", 5);
    }

    public void doeat()
    {
        GetComponent<Animator>().CrossFade(nameAnimationEat, 4);

        GetComponent<AudioSource>().clip = eatting;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();

        mSpeed = 0;
    }

    void startRun() { 
        // Clears the facing flag, so the zombie tracks the user only for the half second between
        // startLookAtUser and this call, then runs straight at 1.5 units per second.
        _LookAtUser = false;

        GetComponent<AudioSource>().clip = audcli;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();

        GetComponent<Animator>().Play (nameAnimationRun);
        mSpeed = 1.5f;
    }


    public void zombieOpenDoor()
    {
        // stopAction is read only here, so forceStopAction has effect only if it comes before the
        // 5-second call.
        if (!stopAction)
        {
            _ManagerElevator.doOpenDoor();
            GetComponent<Animator>().CrossFade(nameAnimationAttack, 0); 

            Invoke("startLookAtUser", 1);
            Invoke("startRun", 1.5f);
        }
    }

    public void forceStopAction()
    {
        stopAction = true;
    }

    public void startLookAtUser()
    {
        _LookAtUser = true;
    }

    // Update is called once per frame
    void Update () {
        if (_LookAtUser)
        {
            // Faces against the user's forward, with the user's up, so it turns toward a user who
            // is looking at it.
            transform.rotation = Quaternion.LookRotation(-positionUser.forward, positionUser.up); 
        }

        transform.position = transform.position + transform.forward * Time.deltaTime * mSpeed;

        // Once doeat plays the eating clip and sets the speed to zero, volume falls 0.05 per
        // second, reaching zero after about 20 s.
        if (mSpeed == 0 && GetComponent<AudioSource>().clip == eatting)
        {
            GetComponent<AudioSource>().volume = mVolume;
            mVolume -= 0.05f * Time.deltaTime;
        }
    }
}

// The scenes, built in code as the engine's scene files would hold them: the objects with the game's
// scripts on them and the public fields that the scripts read. Clips are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    public static void Register()
    {
        // The name given on the command line or in a scene action picks one of these builders.
        SceneManager.Register("El_1", El_1);
        SceneManager.Register("Floor", Floor);
    }

    /// <summary>
    /// Every object stands on the ground plane (y 0). The GameObject constructor adds it to
    /// Engine.objects, so Find can see it right away.
    /// </summary>
    private static GameObject Obj(string name, float x = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    /// <summary>
    /// Each call makes a separate named object that holds the new component.
    /// </summary>
    private static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new() => Obj(name, x, z).AddComponent<T>();

    /// <summary>
    /// Lights are named Light1 to LightN, and array index 0 is Light1; Lights(7, 0) gives Light1 to
    /// Light7, all dark.
    /// </summary>
    private static Light[] Lights(int count, float intensity) =>
        Enumerable.Range(1, count).Select(i => { Light l = Add<Light>("Light" + i); l.intensity = intensity; return l; }).ToArray();

    private static void Message()
    {
        GameObject message = Obj("Message");
        // The left side is evaluated first, so GUIUtils runs Awake and becomes the shared instance
        // before its mText is set.
        message.AddComponent<GUIUtils>().mText = message.AddComponent<Text>();
    }

    /// <summary>The player's body and head: the headset turns it and its camera sees.</summary>
    private static GameObject Player()
    {
        GameObject player = Obj("Player");
        // The 0.3 radius is the sphere that trigger overlap tests use for the player.
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>().radius = 0.3f;
        // The head turns this same object, and the camera sits on it, so Camera.main looks where
        // the head turns.
        player.AddComponent<GvrHead>();
        player.AddComponent<Camera>();
        return player;
    }

    /// <summary>The elevator and the nursery: the player arrives at z 0, the door at z 1 opens onto the room.</summary>
    public static void El_1()
    {
        Message();
        Light[] lights = Lights(7, 0);
        // Light6 and Light7 start dimly lit at 0.4; the other five stay dark.
        lights[5].intensity = lights[6].intensity = 0.4f;
        ManageEl manage = Add<ManageEl>("ManageEl");
        manage.mLight_1 = lights[0];
        manage.mLight_2 = lights[1];
        manage.mLight_3 = lights[2];
        manage.mLight_4 = lights[3];
        manage.mLight_5 = lights[4];
        manage.mLight_6 = lights[5];
        manage.mLight_7 = lights[6];
        manage.tvNumberHiden = Add<Text>("NumberHiden");
        // The door is one unit ahead of the player's start at z 0.
        manage.mDoor = Obj("Door", 0, 1).transform;

        GameObject player = Player();
        player.AddComponent<AudioSource>();
        player.AddComponent<dead>();

        ControllDoll doll = Add<ControllDoll>("Doll", 2.5f, 6);
        doll.mAnimator = doll.gameObject.AddComponent<Animator>();
        doll.mAudio = doll.gameObject.AddComponent<AudioSource>();
        // Clip lengths are in seconds and set how long an AudioSource's isPlaying stays true after
        // Play: the 20 s cry, for example.
        doll.mAnimClipMoveBody = new AnimationClip("move_body", 4);
        doll.mSoundHeaderRotate = new AudioClip("head_rotate", 1);
        doll.mSoundLaught = new AudioClip("laugh", 3);
        doll.mSoundBody = new AudioClip("body", 2);
        doll.mManageEl = manage;

        ControlLightOut lamp = Add<ControlLightOut>("Lamp", -3, 4);
        // The lamp at x -3 faces +x, toward the middle of the room.
        lamp.transform.rotation = Quaternion.LookRotation(Vector3.right);
        lamp.mLLamp = lamp.gameObject.AddComponent<Light>();
        lamp.mPlayer = player.transform;
        // The mom ghost starts hidden, one unit past the lamp.
        lamp.mMomGhost = Obj("MomGhost", -3, 5);
        lamp.mMomGhost.SetActive(false);
        lamp.mManageEl = manage;

        ControlTrap trap = Add<ControlTrap>("Trap");
        // Awake has already run during Add, so hiding the trap now only holds back its Start and
        // Update until it is shown.
        trap.gameObject.SetActive(false);
        // The trap object is its own mTrap.
        trap.mTrap = trap.gameObject;
        trap.mRoot = Obj("TrapRoot", 0, 7).transform;
        trap.mAuSource = trap.mRoot.gameObject.AddComponent<AudioSource>();
        trap.mPlayer = player.transform;
        trap.mSoundTrap = new AudioClip("trap_warning", 7);
        trap.mSoundTrapRun = new AudioClip("trap_run", 1);
        trap.mSoundTrapHit = new AudioClip("trap_hit", 1);
        trap.mCardboardHead = player.GetComponent<GvrHead>();
        trap.mManageEl = manage;

        RotateCribToy toy = Add<RotateCribToy>("CribToy", 2, 6);
        toy.mAudio = toy.gameObject.AddComponent<AudioSource>();
        toy.mAudio.clip = new AudioClip("crib_toy_music", 30);
        toy.mAudio.loop = true;
        // The toy's music starts as the scene is built and loops, so its isPlaying stays true
        // until Stop.
        toy.mAudio.Play();

        ShakeCrib crib = Add<ShakeCrib>("Crib", 2, 6);
        crib.mCrib = crib.transform;
        crib.mCribToy = toy.transform;
        crib.mControllDoll = doll;
        crib.mRotateCribToy = toy;
        crib.mAudioCry = crib.gameObject.AddComponent<AudioSource>();
        crib.mSoundCry = new AudioClip("cry", 20);
        crib.mSoundGhostAppear = new AudioClip("ghost_appear", 2);
        crib.mSoundTalking = new AudioClip("mom_talking", 6);
        crib.mControlLightOut = lamp;
        crib.mControlTrap = trap;
        // The crib and the trap point at each other, so this link can only be set once both exist.
        trap.mShakeCrib = crib;

        RecordPlayer record = Add<RecordPlayer>("RecordPlayer", -2, 6);
        record.mAudio = record.gameObject.AddComponent<AudioSource>();
        record.mSoundRecord = new AudioClip("record", 60);
        record.mShakeCrib = crib;

        ControlPlayer control = Add<ControlPlayer>("Button", 0.8f, 0.5f);
        // With the player's 0.3 collider at the origin, the button's centre is sqrt(0.64 + 0.25) ≈
        // 0.94 away, more than 0.3 + 0.1, so the two never touch as triggers.
        control.gameObject.AddComponent<MeshCollider>().radius = 0.1f;
        control.mButtonClick = control.gameObject;
        control.mPlayer = player.transform;
        // Stand2 is the start spot at z 0; Stand3 at z 2 lies between it and Stand1 at z 4.
        control.mPositionStand_1 = Obj("Stand1", 0, 4).transform;
        control.mPositionStand_2 = Obj("Stand2", 0, 0).transform;
        control.mPositionStand_3 = Obj("Stand3", 0, 2).transform;
        control.mRecordPlayer = record;
        control.mShakeCrib = crib;
        control.mControlTrap = trap;
        control.mManageEl = manage;
        control.mControllDoll = doll;
        control.mBabyDoll = doll.transform;
        control.mSoundBg = new AudioClip("elevator_bg", 20);
        control.mSoundRingtone = new AudioClip("ringtone", 5);
        control.mSoundGhostAppear = new AudioClip("ghost_scream", 2);
        control.mBlur1 = player.AddComponent<BlurOptimized>();
        control.mBlur2 = player.AddComponent<BlurOptimized>();
        // Both blur effects sit on the player and start off.
        control.mBlur1.enabled = control.mBlur2.enabled = false;
        control.mImgGhost = Add<Image>("GhostImage");
        // The ghost image exists from the start but is hidden.
        control.mImgGhost.enabled = false;
        // The manager and the player control point at each other, so this link is made last.
        manage.mControlPlayer = control;
    }

    /// <summary>The floor: the player at the origin faces the elevator (z 5 to 7); the picture hangs at x -4.</summary>
    public static void Floor()
    {
        Message();
        // All five floor lights start dim at 0.2.
        Light[] lights = Lights(5, 0.2f);
        GameObject control = Obj("MangerControl");
        TurnOffLight turn = control.AddComponent<TurnOffLight>();
        turn.mLight_1 = lights[0];
        turn.mLight_2 = lights[1];
        turn.mLight_3 = lights[2];
        turn.mLight_4 = lights[3];
        turn.mLight_5 = lights[4];
        // The ghost is parked 30 units behind the player at the start. Positions are not relative
        // to a parent, so the mesh is given z -30 itself.
        turn.mTempGhost = Obj("Ghost", 0, -30);
        Obj("GhostMesh", 0, -30).AddComponent<MeshRenderer>().transform.SetParent(turn.mTempGhost.transform);
        turn.positionGhost = Obj("GhostPoint", -3, 1).transform;
        turn.mChooseFloor = Add<ChooseFloor>("ChooseFloor");
        // Choosing a floor loads El_1.
        turn.mChooseFloor.mNameScene = "El_1";
        turn.mMSoundBg = Add<ManageSoundBg>("SoundBg");

        PictureCry picture = control.AddComponent<PictureCry>();
        GameObject frame = Obj("Picture", -4, 0);
        // The frame is on layer 8, and the mask 1 << 8 = 256 lets raycasts hit only layer-8
        // colliders. With the default 0.5 radius at x -4, a ray from the origin toward -x hits at
        // 4 - 0.5 = 3.5.
        frame.layer = 8;
        frame.AddComponent<Collider>();
        picture.mLayerMask.value = 1 << 8;
        picture.mBlood = Obj("Blood", -4, 0).transform;
        picture.mSkull = Add<MeshRenderer>("Skull", -4, 0).transform;

        GameObject player = Player();
        player.AddComponent<dead>().clipdie = new AudioClip("die", 2);

        // The girl's default 0.5 collider and the player's 0.3 one fire the trigger once their
        // centres come within 0.8.
        MoveForward zombie = Add<MoveForward>("Girlscout_T", 0, 6);
        zombie.gameObject.AddComponent<Animator>();
        zombie.gameObject.AddComponent<AudioSource>();
        zombie.gameObject.AddComponent<Collider>();
        zombie.eatting = new AudioClip("zombie_eat", 5);
        zombie.audcli = new AudioClip("zombie_run", 2);
        zombie.positionUser = player.transform;
        zombie._ManagerElevator = Add<ManagerElevator>("Elevator", 0, 7);
        // The elevator is at z 7 and its door stands in front of it at z 5.
        zombie._ManagerElevator.mDoor = Obj("ElevatorDoor", 0, 5).transform;
    }
}

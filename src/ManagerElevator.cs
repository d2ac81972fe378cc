using UnityEngine;

/// <summary>
/// Slides the elevator door open the way ManageEl slides its own.
/// </summary>
public class ManagerElevator : MonoBehaviour {
    public Transform mDoor;

    private bool isOpenDoor;
    private Vector3 mPositionDoorOpen;

    public void doOpenDoor()
    {
        mPositionDoorOpen = mDoor.position - mDoor.right * 2;
        isOpenDoor = true;
    }

    void Update()
    {
        if (isOpenDoor)
        {
            mDoor.position = Vector3.Lerp(mDoor.position, mPositionDoorOpen, Time.deltaTime * 0.5f);

            if (Vector3.Distance(mDoor.position, mPositionDoorOpen) < 0.5f)
            {
                isOpenDoor = false;
            }
        }
    }
}

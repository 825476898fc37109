/*
 * Extends the button with a progression path, a locked icon and an unlock flag, which starts true
 * and is read and written through AccessUnLockStatus.
 */
using UnityEngine;
public class SpecialButton : ObderexUIButton {

    public PlayerProgressionPath.PlayerProgressionPathType thePath;
    public Transform LockedIcon;

    private bool bStatus = true;

    public bool AccessUnLockStatus
    {
        get
        {
            return bStatus;
        }

        set
        {
            bStatus = value;
        }
    }
}

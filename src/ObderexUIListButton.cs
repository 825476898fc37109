/*
 * Adds a list index to a button, and AccessIndexInList reads and writes the same public field.
 */
using UnityEngine;

public class ObderexUIListButton : ObderexUIButton {
    public int nIndexInList;

    public int AccessIndexInList
    {
        get
        {
            return nIndexInList;
        }

        set
        {
            nIndexInList = value;
        }
    }
}

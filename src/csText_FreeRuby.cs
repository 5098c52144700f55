/*
 * Chooses the text argument from the parent's name: 1 for "tnk", 2 for "igaw", 3 for "nas", and 1
 * otherwise.
 */
using UnityEngine;

public class csText_FreeRuby : csTextEx
{
    protected override void SetText()
    {
        int nV = 1;

        // The checks run in order, so a name containing more than one key takes the first match.
        if (transform.parent.name.Contains("tnk"))
            nV = 1;
        else if (transform.parent.name.Contains("igaw"))
            nV = 2;
        else if (transform.parent.name.Contains("nas"))
            nV = 3;

        Clear_AddArgs(nV.ToString());
        base.SetText();
    }
}

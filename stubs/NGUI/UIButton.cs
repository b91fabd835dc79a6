// Stand-in for NGUI's UIButton: holds the EventDelegates that a click executes (no input here).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A building of the home scene. A click on it (NGUI sends OnClick to its collider) runs the
/// onClick delegates that the home view set.
/// </summary>
public class HomeBuildControl : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

/*
 * All is 3, which equals U3dObj | NetObj (1 | 2) as a number, and None is 0.
 */
using UnityEngine;

public enum ObjAmbig
{
    None = 0,
    U3dObj = 1,
    NetObj = 2,
    All = 3
}

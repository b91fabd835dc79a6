/*
 * Holds one battle unit's identity, site and side, card and hp, plus the prefab name and the
 * objects built from it.
 */
using System;
using UnityEngine;
 
public class TeamUnitData
{
    public long uid;
    public int site;
    public int side;
    public int cardId;
    public long hp;
    public int head;
    public String name;
    public long power;
    public int honnerLevel;
    public int vipLevel;

    public string prefabName;
    public GameObject model;
    public GameObject obj;
}

/*
 * Declares a class whose only member is a private static field of its own type.
 */
using Facebook.MiniJSON;
using Facebook.Unity;
using LIne.UnitySdk;
using LIne.UnitySdk.Plugin;
using Race;
using UnityEngine;

public class Login3rdSdk
{

    private static Login3rdSdk _instance;
}

/*
 * Gives a serializable type whose equality is plain reference identity, and which converts to true
 * whenever an instance exists.
 */
using System;
using UnityEngine;

[Serializable]
public class GameData : IEquatable<GameData>
{
    public GameData()
    {
    }

    public override bool Equals (object other)
    {
        return this == other as GameData;
    }

    public bool Equals(GameData other)
    {
        return this == other;
    }

    public override int GetHashCode ()
    {
        return base.GetHashCode ();
    }

    public static bool operator== (GameData a, GameData b)
    {
        if (object.ReferenceEquals (a, b)) {
            return true;
        }
        return false;
    }

    public static bool operator!= (GameData a, GameData b)
    {
        return !(a == b);
    }

    /// <summary>
    /// Uses the overloaded != operator, which reduces to a reference check against null, so any
    /// existing instance converts to true.
    /// </summary>
    public static implicit operator bool (GameData data)
    {
        return data != null;
    }

}

/*
 * Racer subtype that adds no members of its own.
 */
using UnityEngine;

public class PlayerRacer : Racer {
}

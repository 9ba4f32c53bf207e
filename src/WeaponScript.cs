/*
 * Marks a weapon part of a player prefab. ControlPlayer.setupElement gathers these from its
 * children.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {
}

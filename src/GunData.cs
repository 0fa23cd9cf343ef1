/*
 * Holds one gun's tuning and live ammo state as a shared asset; gunScript, Sights and UI read it,
 * and gunScript changes the ammo, chamber and reloading fields during play.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Gun", menuName = "Weapon/Gun")]
public class GunData : ScriptableObject
{
    [Header("Info")]
    public new string name;
    public Vector3 sightingPos;
    public Quaternion sightingRot;
    
    [Header("Shooting")]
    public float damage;
    public float maxDistance;
    public float impactForce;

    [Header("Reloading")]
    public int currentAmmo;
    public bool bulletInChamber;
    public int magSize;
    public float reloadTime;

    [Header("Reloading check")]
    public bool reloading;
}

/*
 * Holds one gun's serializable stats, which Gun reads for clips, damage, fire rate and recoil.
 */
using UnityEngine;

[System.Serializable]
public class GunInfo {

    public string name;
    public Gun.GunType type;


    public int startAmmoClip;
    public int ammoPerClip;
    public int damage;
    public float fireRate;
    public int stunY;
    public int cost;



}

/*
 * Writes the ammo text, counting a chambered round: 5 in the magazine plus one chambered, with
 * magSize 7, shows "6 / 8".
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public Text AmmoCounter;
    [SerializeField] GunData gunData;

    int inGun;
    bool reloading;

    public void checkAmmo()
    {
        if (gunData.bulletInChamber == true)
        {
            inGun = 1;
        }
        else
        {
            inGun = 0;
        }

        AmmoCounter.text = string.Format("{0} / {1}", gunData.currentAmmo + inGun, gunData.magSize + 1);
    }
}

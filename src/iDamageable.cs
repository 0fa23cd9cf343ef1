/*
 * Contract for anything that takes a damage amount through Damage.
 */
using UnityEngine;

public interface iDamageable
{
    void Damage(float damage);
}

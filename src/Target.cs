/*
 * Holds hit points; each hit subtracts damage, and the object is destroyed at zero or below.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
   public float health = 100f;

   public void TakeDamage(float amount)
   {
        health -= amount;

        if(health <= 0f)
        {
            Destroy(gameObject);
        }          
   }
}

/*
 * Offers one private method that disables this object's Animator.
 */
using UnityEngine;

public class _BoyLoseFalse : MonoBehaviour
{
    public _BoyLoseFalse() 
    { 
    }

    private void FlaseLose()
    {
        GetComponent<Animator>().enabled = false;
    }
    
}

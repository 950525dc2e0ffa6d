/*
 * Plays or stops an eating animation on trigger contact: a "People"-tagged collider sets the
 * Animator's "Eat" bool true, an "EatAgain"-tagged one sets it false.
 */
using System;
using UnityEngine;


[Serializable]
public class Anim : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, since a matching tag dereferences it.
    /// </summary>
    public Animator Eat;
    
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnTriggerEnter( Collider other )
    {
        if (other.gameObject.tag == "People")
            Eat.SetBool("Eat", true);
        
        if (other.gameObject.tag == "EatAgain")
            Eat.SetBool("Eat", false);
    }
    
    public virtual void Main()
    {
    }
}

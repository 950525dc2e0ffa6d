/*
 * Removes its own object when a "Player"-tagged collider enters its trigger.
 */
using System;
using UnityEngine;


[Serializable]
public class Die : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnTriggerEnter( Collider other )
    {
        // This object is destroyed, not the entering player.
        if (other.gameObject.tag == "Player")
            UnityEngine.Object.Destroy(this.gameObject);
    }
    
    public virtual void Main()
    {
    }
}

/*
 * MyQuit closes the running application through Application.Quit; the other methods are empty.
 */
using System;
using UnityEngine;


[Serializable]
public class Quit : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void MyQuit()
    {
        Application.Quit();
    }
    
    public virtual void Main()
    {
    }
}

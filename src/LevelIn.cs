/*
 * Switches scenes by build index: LevelIn1, LevelIn2 and LevelIn3 load the fixed indices 2, 3 and
 * 4, replacing the current scene.
 */
using System;
using UnityEngine;


[Serializable]
public class LevelIn : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void LevelIn1()
    {
        // The index must exist in the build's scene list.
        Application.LoadLevel(2);
    }
    
    public virtual void LevelIn2()
    {
        Application.LoadLevel(3);
    }
    
    public virtual void LevelIn3()
    {
        Application.LoadLevel(4);
    }
    
    public virtual void Main()
    {
    }
}

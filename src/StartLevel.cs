/*
 * Turns a menu from its start view to level selection: Anim sets bool parameters that hide the
 * start and quit buttons and reveal three level buttons.
 */
using System;
using UnityEngine;


[Serializable]
public class StartLevel : MonoBehaviour
{
    public Animator StartButton;
    
    public Animator QuitButton;
    
    public Animator Level1Button;
    
    public Animator Level2Button;
    
    public Animator Level3Button;
    
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Anim()
    {
        StartButton.SetBool("Hidden", true);
        QuitButton.SetBool("Hidden", true);
        // Each level button's controller reads its own parameter name, obvious1 to obvious3,
        // rather than a shared one.
        Level1Button.SetBool("obvious1", true);
        Level2Button.SetBool("obvious2", true);
        Level3Button.SetBool("obvious3", true);
    }
    
    public virtual void Main()
    {
    }
}

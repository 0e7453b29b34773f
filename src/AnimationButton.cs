/*
 * Plays the chosen button animation each time the object is enabled, using the enum entry's name
 * as the Animator state name.
 */
using UnityEngine;

public class AnimationButton : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] AnimationEnum AN_Button;

    enum AnimationEnum
    {
        AN_Switch_A_Button,
        AN_Switch_B_Button,
        AN_Switch_R3_Button,
        AN_Switch_L_Joystick,
    }

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so the first enable only plays if the Animator was already
        // set in the Inspector.
        if (animator!=null)
        {
            animator.CrossFadeInFixedTime(AN_Button.ToString(), 0);
        }

    }
}

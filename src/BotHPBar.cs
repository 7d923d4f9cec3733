using UnityEngine;

/// <summary>
/// Health bar that faces the camera and scales its red and white parts to the bot's remaining
/// health.
/// </summary>
public class BotHPBar : MonoBehaviour
{
    public Player bot; // reference to the bot

    public Transform camTrf; // reference to camera
    public Renderer rend; // reference to renderer

    public Transform redBar; // reference for red part of healthbar
    public Transform whiteBar; // reference for white part of healthbar

    public float percentage; // float for percentage 
    public float starthealth; // float for bots starting health/max

    void Start()
    {
        if (bot == null) // if bot script is NOT attached
        {
            bot = GetComponentInParent<Player>();  // then set it to get the component in the parents object
        }

        if (camTrf == null) // if camera is not attached
        {
            camTrf = Camera.main.transform; // attach to the main camera
        }
        if (rend == null) // if rend is not attached
        {
            rend = GetComponentInChildren<Renderer>(); // then it is attached to the renderer on the child object
        }
        // Full health is captured once here and must not be zero, because Update divides by it.
        starthealth = bot.health; // start health will be set to bot health
    }

    void Update()
    {
        // Skipped while off screen. For example, 30 of 40 health gives a red scale of 0.75 and a
        // white scale of 0.25.
        if (rend.isVisible) // if renderer is visiable
        {
            percentage = bot.health / starthealth; // percentage changes depending on values for bot health/ bot start health

            redBar.localScale = new Vector3(percentage, redBar.localScale.y, redBar.localScale.z); // red bar changes size depending of percentage
            whiteBar.localScale = new Vector3(1 - percentage, redBar.localScale.y, redBar.localScale.z); // white bar have opposite value of red bar percentage

            transform.rotation = camTrf.rotation; // healthbar faces camera
        }
    }
}

/*
 * Moves left each frame while its height follows the sine of a counter that runs down from 360.
 */
using UnityEngine;

public class Flyer2 : Flyer
{
    [SerializeField] float degres;
    [SerializeField] float sin;
    [SerializeField] float sinSpeed;
    [SerializeField] float heigt;

    void Update()
    {
        CountDownDegres();
        sin = Mathf.Sin(degres);
        transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
        transform.position = new Vector3(transform.position.x, sin * heigt, transform.position.z);
    }


    private void CountDownDegres()
    {
       
        if (degres <= 0)
        {
            degres = 360;
        }
        // The counter drops one unit per second. Mathf.Sin uses radians, so one full wave takes
        // about 6.3 s.
        degres -= 1 * Time.deltaTime;
            
    }

}

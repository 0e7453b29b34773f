/*
 * Toggles the interlude music with the N key: flipping the Music property stores the flag and at
 * once plays or pauses the shared AudioManager's interlude source.
 */
using UnityEngine;
using MainGame;


public class Interlude : MonoBehaviour
{
    [SerializeField]
    private bool music;

    public bool Music
    {
        get => music;
        // Every write, including the N toggle, goes through Musica, so the audio always follows
        // the flag.
        set 
        { 
            music = value;
            Musica(); 
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            Music = !Music;
        }
    }

    public void Musica()
    {
        
        if (Music)
        {
                AudioManager.instance.musicSource_Interlude.Play();
            Debug.Log("Music !");
        }

        if (!Music)
        {
                AudioManager.instance.musicSource_Interlude.Pause();
            Debug.Log("!Music !");
        }

    }
   
}

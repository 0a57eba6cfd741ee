/*
 * Makes one on-screen key react to touch. When a touch starts or slides inside the key's collider
 * bounds and the key is not already down, it plays the key's clip, copies nota's sprite and
 * position onto pantalla, bursts both particle systems in the key's color, dims the key and
 * advances PlaySong.posicion_actual. The finger that pressed the key is stored so the key can be
 * released later.
 */
using UnityEngine;

public class Game7_Script : MonoBehaviour
{
    public int numTecla;

    private AudioSource source;
    private Collider2D teclaCollider;
    public AudioClip teclaSound;
    bool teclaIsTouched;
    private SpriteRenderer teclaSprite;
    public ParticleSystem partycleLeft;
    public ParticleSystem partycleRight;

    public Color color;
    public GameObject nota;
    public GameObject pantalla;

    /// <summary>
    /// Holds the id of the finger holding the key down; -1 means no finger owns it, and soltarTecla
    /// sets it back to -1.
    /// </summary>
    int fingerID = -1;

    // Use this for initialization
    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void Start()
    {
        teclaCollider = GetComponent<Collider2D>();
        teclaSprite = GetComponent<SpriteRenderer>();

        teclaIsTouched = false;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Press handler shared by OnTouchBegin and OnTouchMove. Setting teclaIsTouched here blocks a
    /// second press until soltarTecla runs.
    /// </summary>
    void playSound()
    {
        source.PlayOneShot(teclaSound);
        teclaIsTouched = true;
       
        SpriteRenderer spriteRenderer_pantalla = pantalla.GetComponent<SpriteRenderer>();

        spriteRenderer_pantalla.sprite = nota.GetComponent<SpriteRenderer>().sprite;
        Transform transform_pantalla = pantalla.GetComponent<Transform>();
        transform_pantalla.position = nota.GetComponent<Transform>().position;

        partycleLeft.startColor = color;
        partycleRight.startColor = color;

        partycleLeft.Play();
        partycleRight.Play();

        Color tmp = teclaSprite.color;
        tmp.a = 0.2f;
        teclaSprite.color = tmp;
        PlaySong.posicion_actual++;

    }

    void soltarTecla()
    {
        teclaIsTouched = false;
        Color tmp = teclaSprite.color;
        tmp.a = 1f;
        teclaSprite.color = tmp;
        fingerID = -1;
    }

    void OnTouchBegin(object[] evt)
    {

        // evt carries the screen position at index 0 and the finger id at index 1. The local
        // fingerID shadows the field, hence this.fingerID below.
        Vector2 screenPos = (Vector2)evt[0];
        var fingerID = (int)evt[1];
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(screenPos);
        // Z is zeroed because Bounds.Contains also tests depth, and the converted point carries
        // the camera's depth rather than the sprite's.
        mousePos.z = 0;

        bool collision = teclaCollider.bounds.Contains(mousePos);

        if(collision && !teclaIsTouched)
        {
            playSound();
            this.fingerID = fingerID;
        }
    }
    
    void OnTouchMove(object[] evt)
    {
        Vector2 screenPos = (Vector2)evt[0];
        var fingerID = (int)evt[1];

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(screenPos);
        mousePos.z = 0;

        bool collision = teclaCollider.bounds.Contains(mousePos);
        // Sliding onto a free key presses it. Sliding off releases it only for the finger that
        // pressed it, so other fingers passing by leave it down.
        if (collision && !teclaIsTouched)
        {
            playSound();
            this.fingerID = fingerID;
        }
        else if(!collision && fingerID == this.fingerID)
        {
            soltarTecla();
        }

    }
    /// <summary>
    /// Ends ignore the finger id: any touch ending inside the bounds releases the key, and one
    /// ending outside leaves it unchanged.
    /// </summary>
    void OnTouchEnd(object[] evt)
    {
        Vector2 screenPos = (Vector2)evt[0];
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(screenPos);
        mousePos.z = 0;

        bool collision = teclaCollider.bounds.Contains(mousePos);
        if (collision)
        {
            soltarTecla();
        }
    }
}

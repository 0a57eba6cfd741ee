/*
 * Runs an emotion-matching game of eight rounds. Start shuffles the twelve emotion numbers and
 * keeps the first eight as the round order, then loads the pictures and the language's voice
 * clips. Each round, cargarEmocion shows the emotion's word, puts its picture on a random side and
 * an allowed wrong picture on the other, fades them in and plays the word. pulsadaFitxa checks the
 * tapped side: a match tints it green and moves on, or shows the win layer after the eighth round;
 * a miss tints it red and allows another try. _STOP_GAME blocks taps and replays during
 * transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game8_Script : MonoBehaviour
{
    public Image[] array_fitxas_fondo;
    public RawImage[] array_fitxas;
    public Text txt_emotion;
    private int _pos_emotion;
    private AudioClip[] array_sounds;
    private Texture[] array_textures;
    public AudioClip soundAcierto;
    public AudioClip soundFallo;
    private AudioSource source;
    private bool _STOP_GAME;
    public GameObject _winLayer;

    /// <summary>
    /// Each row holds the same twelve emotions in one language, and the column is the emotion
    /// number that also indexes the textures, sounds and _no_compatibles. The row is chosen as
    /// Common.IDIOMA - 1.
    /// </summary>
    public string[,] text_emotions =
    {
        { "scared", "sleeping", "angry", "surprised", "mourn", "annoying", "laugh", "happy", "furious", "glad", "serious", "sad" },
        {"asustado", "durmiendo", "enfadado", "sorprendido", "llorar", "molesto", "reir", "feliz", "rabioso", "contento", "serio", "triste"},
        {"medo", "dormir", "irritado", "surpreendeu", "choram", "chato", "rir", "feliz", "furioso", "contente", "sério", "triste" }
    };
    
    /// <summary>
    /// Rounds must not exceed emotions, since each round takes a distinct emotion.
    /// </summary>
    static int _ARRAY_SIZE = 8;
    static int _NUM_ELEMENTS = 12;

    int[] _aux_random_positions = new int[_NUM_ELEMENTS];
    /// <summary>
    /// Stores the round order: _random_positions[_pos_emotion] is the emotion asked in the current
    /// round.
    /// </summary>
    int[] _random_positions = new int[_ARRAY_SIZE];

    /// <summary>
    /// Both entries are compared with the asked emotion in pulsadaFitxa.
    /// </summary>
    int[] _position_two_sides = new int[2];//num_emocion i num_emocion_falsa



    //num antonims
    int[,] _no_compatibles = { {0,3,10,11},//scared
        {1,-1,-1,-1},//sleeping
        {2,5, 8,-1},//angry
        {3,-1,-1,-1},//surpreendeu
        {4,6,-1,-1},//choram
        {5,2,-1,-1},//chato
        {6,7,4,-1},//laugh
        {7,6,9,-1},//happy
        {8,2,5,-1},//furioso
        {9,6,7,-1},//glad
        {10,5,11,-1},//serious
        {11,4,10,-1},//sad
                             };

  


    // Use this for initialization
    void Start()
    {

        source = GetComponent<AudioSource>();

        // Fills 0..11, shuffles, then copies the first eight, so the rounds use eight different
        // emotions. For example, a shuffle starting 5,0,9 asks emotion 5 first.
        for (int i = 0; i < _aux_random_positions.Length; i++)
        {
            _aux_random_positions[i] = i;
        }

        RandomizeArray(_aux_random_positions);

        for (int i = 0; i < _random_positions.Length; i++)
        {
            _random_positions[i] = _aux_random_positions[i];
        }

        // Resources must be loaded before the first round reads them. Passing 0 skips the fade-out
        // and the wait.
        cargarRecursos();

        StartCoroutine(cargarEmocion(0f));

    }

    void cargarRecursos()
    {
        string tex_path = "Sprites/Game8";
        array_textures = Resources.LoadAll<Texture>(tex_path);
        // Sounds are indexed by emotion number, so this language's folder must yield one clip per
        // emotion in that order.
        string snd_path = "Sounds/emocions/" + Common.IDIOMA;
        array_sounds = Resources.LoadAll<AudioClip>(snd_path);
     
    }

    IEnumerator cargarEmocion(float tiempoEspera)
    {

        // Set before the wait so taps and replays are ignored for the whole transition.
        _STOP_GAME = true;
        yield return new WaitForSeconds(tiempoEspera);

        if (tiempoEspera != 0f)
        {
            Color tmpDesapareixer = array_fitxas[0].color;
            tmpDesapareixer.a = 1f;
            Color tmpDesapareixerFondoL = array_fitxas_fondo[0].color;
            Color tmpDesapareixerFondoR = array_fitxas_fondo[1].color;

            
            // Fades everything out by 0.01 every 0.015 s, about a hundred steps or 1.5 s. The
            // backgrounds start from whatever green or red tint they have.
            while (tmpDesapareixer.a>0)
            {
                tmpDesapareixer.a -= 0.01f;
                array_fitxas[0].color = tmpDesapareixer;
                array_fitxas[1].color = tmpDesapareixer;
                txt_emotion.color = tmpDesapareixer;

                tmpDesapareixerFondoL.a -= 0.01f;
                tmpDesapareixerFondoR.a -= 0.01f;
                array_fitxas_fondo[0].color = tmpDesapareixerFondoL;
                array_fitxas_fondo[1].color = tmpDesapareixerFondoR;

                yield return new WaitForSeconds(0.015f);
            }

            
        }

        int num_emocion = _random_positions[_pos_emotion];
        txt_emotion.text = text_emotions[Common.IDIOMA - 1, num_emocion];
        //Random para que se ponga a un lado o a otro
        int side = Random.Range(0, 2);

        //generar emocion_falsa
        bool encontrada = false;
        int num_emocion_falsa = 0;

        // Draws any emotion and retries while it appears in the asked emotion's row of
        // _no_compatibles. Each row starts with the emotion itself, so the wrong picture never
        // equals the right one, and the -1 padding never matches a draw in 0..11. For angry (2),
        // draws of 2, 5 or 8 are retried.
        while(!encontrada)
        {
            num_emocion_falsa = Random.Range(0, _NUM_ELEMENTS);

            encontrada = true;

            for(int i=0; i<4; i++)
            {
                if (_no_compatibles[num_emocion, i] == num_emocion_falsa)
                {
                    encontrada = false;//no te va bien!!
                }
            }

        }

        // side is 0 or 1, so 1 - side is the other slot.
        array_fitxas[side].texture = array_textures[num_emocion];
        _position_two_sides[side] = num_emocion;

        array_fitxas[1 - side].texture = array_textures[num_emocion_falsa];
        _position_two_sides[1 - side] = num_emocion_falsa;

        Color tmpApareixer = array_fitxas[0].color;
        tmpApareixer.a = 0f;
        // Backgrounds restart from untinted white, so the previous green or red tint is not faded
        // back in.
        Color tmpApareixerFondoL = new Color(1,1,1,0);
        Color tmpApareixerFondoR = new Color(1, 1, 1, 0);

        


        while (tmpApareixer.a < 1f)
        {
            tmpApareixer.a += 0.01f;
            array_fitxas[0].color = tmpApareixer;
            array_fitxas[1].color = tmpApareixer;
            txt_emotion.color = tmpApareixer;

            tmpApareixerFondoL.a += 0.01f;
            tmpApareixerFondoR.a += 0.01f;
            array_fitxas_fondo[0].color = tmpApareixerFondoL;
            array_fitxas_fondo[1].color = tmpApareixerFondoR;

            yield return new WaitForSeconds(0.015f);
        }
        _STOP_GAME = false;
        // Called after _STOP_GAME clears, because sonidoEmocion returns early while it is set.
        sonidoEmocion();
    }

    public void sonidoEmocion()
    {
        if (_STOP_GAME) return;
        source.PlayOneShot(array_sounds[_random_positions[_pos_emotion]]);
    }

    public void pulsadaFitxa(int num)
    {
        if (_STOP_GAME) return;

        if (_position_two_sides[num] == _random_positions[_pos_emotion])
        {
            source.PlayOneShot(soundAcierto);
            Color skrr = new Color(0, 1, 0, 1);
            skrr.a = 0.5f;
            array_fitxas_fondo[num].color = skrr;

            // With eight rounds the last index is 7. A correct answer there ends the game and
            // leaves _STOP_GAME set.
            if (_pos_emotion >= (_ARRAY_SIZE - 1))
            {
                _winLayer.SetActive(true);
                _STOP_GAME = true;
            }
            else
            {
                _pos_emotion++;
                StartCoroutine(cargarEmocion(0.5f));
            }
            
        }
        else
        {
            // A miss neither advances nor locks the round, so the player can tap again.
            source.PlayOneShot(soundFallo);
            Color f = new Color(1, 0, 0, 1);
            f.a = 0.5f;
            array_fitxas_fondo[num].color = f;
        }
    }


    /// <summary>
    /// Fisher-Yates shuffle. Random.Range with ints excludes the upper bound, so r lies in
    /// i..length-1 and each slot swaps with a not-yet-fixed element. With 12 items, at i = 0 r is 0
    /// to 11.
    /// </summary>
    public static void RandomizeArray<T>(T[] array)
    {
        int length = array.Length;
        for (int i = 0; i < length; i++)
        {
            int r = Random.Range(i, length);
            T tmp = array[i];
            array[i] = array[r];
            array[r] = tmp;
        }
    }
}

/*
 * Runs a drag-and-drop picture puzzle chosen by Common.PUZZLE_NUMBER. loadPuzzle picks one of
 * sixteen hard-coded layouts, loads its textures and places each piece twice: once as an invisible
 * target and once as a hidden movable copy at a scatter position. Two chained coroutines then fade
 * the base picture and reveal the movable pieces one by one, and only then does _STOP_GAME turn
 * false so pointer input takes effect. Pointer down, drag and up share POS_PIEZA_ACTUAL and
 * fingerID so that one piece follows one pointer, and a drop near its target locks it in. When
 * every piece is placed, the name is shown and spoken, the next puzzle number is stored and the
 * win layer appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TextFx;

public class Game9_Puzzle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

    /// <summary>
    /// Full picture, loaded from the _base resource; its alpha is faded at the start and raised
    /// back to 1 when the puzzle is solved.
    /// </summary>
    public RawImage baseImage;
    /// <summary>
    /// Loaded from the _base2 resource of the same folder; nothing else in this class changes it.
    /// </summary>
    public RawImage baseBlack;

    /// <summary>
    /// Target slots. Index i here pairs with index i in piezas_mov and in every Puzzle array, so
    /// both arrays need at least as many entries as the largest num_piezas (10).
    /// </summary>
    public RawImage[] piezas_fijas;
    /// <summary>
    /// Draggable copies. Each needs a BoxCollider2D, which loadPuzzle resizes and OnPointerDown
    /// hit-tests.
    /// </summary>
    public RawImage[] piezas_mov;

    /// <summary>
    /// Activated by loadWinLayer three seconds after the last piece is placed.
    /// </summary>
    public GameObject _winLayer;

    /// <summary>
    /// soundIni plays when a puzzle loads and again when it is solved.
    /// </summary>
    public AudioClip soundIni;
    public AudioClip soundOK;
    public AudioClip soundAparecePieza;
    private AudioSource audioSource;
    
    /// <summary>
    /// Shown while the solved puzzle's name is displayed, then hidden when the win layer appears.
    /// </summary>
    public GameObject name_layer;
    public TextFxUGUI txt_puzzle_name;
    

    /// <summary>
    /// Placed flag per piece. loadPuzzle clears only the first num_piezas entries and the win check
    /// reads only those, so the starting true values never decide a win.
    /// </summary>
    private bool[] piezas_ok = new bool[] {true,true,true,true,true,true,true,true,true,true};
    /// <summary>
    /// Resource file names for piece i inside the puzzle's folder; ten entries cover the largest
    /// piece count.
    /// </summary>
    private string[] name_images = new string[] {"a","b","c","d","e","f","g","h","i","j"}; 


    /// <summary>
    /// Side length of the square drop zone centred on a target, used as both width and height, so a
    /// drop counts if it is within 65 units of the centre on each axis.
    /// </summary>
    private float _RADIO          = 130f;
    
    /// <summary>
    /// Blocks input while true. It is set at start and on a win, and cleared only when all movable
    /// pieces have been revealed.
    /// </summary>
    private bool _STOP_GAME = true;
    
    /// <summary>
    /// Count used to wrap the next puzzle number back to 1.
    /// </summary>
    private int NUM_TOTAL_PUZZLES = 16;
    private int NUM_PUZZLE_ACTUAL = 1;

    /// <summary>
    /// Index of the held piece, or -1 when none is held; set on pointer down and reset on pointer
    /// up.
    /// </summary>
    private int POS_PIEZA_ACTUAL = -1;

    /// <summary>
    /// Pointer id of the touch that grabbed the piece, so other fingers cannot drag or drop it.
    /// </summary>
    private int fingerID = -1;


    /// <summary>
    /// Arguments in order: puzzle number, piece count, target x and y, piece width and height,
    /// start x and y of the movable copy, then three name strings read at index Common.IDIOMA - 1.
    /// Every float array has one entry per piece.
    /// </summary>
    private Puzzle P1= new Puzzle(1,8,
        new float[] {387f,-338f,178f,-108f,99f,5f,-15f,-251f},
        new float[] {-79f,-121f,-346f,-337f,-346f,-106f,203f, 229f},
        new float[] {219f,336f,272f,153f,403f,499f,391f,334f},
        new float[] {659f,208f,286f,292f,305f,191f,499f,551f},
        new float[] {-803f,721f,-324f,289f,720f,-723f,704f,-570f},
        new float[] {3f,-440f,-385f,418f,412f,-461f,-25f,298f},
    new string[] {"cat","gato","gato"});

    private Puzzle P2 = new Puzzle(2,8,
        new float[] { 362f, 393f, -185f, -159f, -303f, 39f, -163f, 112f },
        new float[] { 39f, 325f,-323f,48f ,216f,156f ,28f,-260f },
        new float[] { 218f, 197f, 360f, 686f, 116f, 115f, 248f, 693f },
        new float[] { 598f, 214f, 161f, 725f, 116f, 123f, 341f, 394f },
        new float[] { -799f,-67f,746f,601f,84f,286f,-625f,-605f },
        new float[] { 78f, -457f, -486f, 163f, 496f, -500f, 412f, -383f },
    new string[] {"lion","león","leão"});

    private Puzzle P3 = new Puzzle(3,9,
        new float[] { -285f, 445f, -140f, 266f, 26f, 280f, 256f, -53f, -24f },
        new float[] { 20f, -78f, -205f, -241f, -257f, -15f, 239f, -5f, 247f },
        new float[] { 437f, 109f, 285f, 355f, 197f, 319f, 271f, 345f, 288f },
        new float[] { 301f, 69f, 236f, 301f, 302f, 262f, 246f, 271f, 233f },
        new float[] { 703f, 197f, -645f, 203f, 692f,772f,-717f,-482f, -260f },
        new float[] { -331f, -473f, -338f, 443f, 410f, 68f, 61f, 428f, -433f },
    new string[] {"tortoise","tortuga","tartaruga"});

    private Puzzle P4 = new Puzzle(4,6,
        new float[] { -210f, 15f, 353f, 414f, 124f, 229f },
        new float[] { 66f, -211f, -189f, 125f, 158f, 129 },
        new float[] { 591f, 390f, 283f, 178f, 213f, 434f },
        new float[] { 455f, 357f, 311f, 320f, 266f, 327f },
        new float[] { 706f, -670f, 593f, -302f, 762f, -677f },
        new float[] { -357f, 367f, 412f, -396f, 62f, -109f },
    new string[] {"hippopotamus","hipopótamo","hipopótamo"});

    private Puzzle P5 = new Puzzle(5,8,
        new float[] { 68f, -265f, 308f, 162f, -230f, -31f, -52f, -278f },
        new float[] { 246f, -151f, -106f, -364f, -244f, -128f, 183f, 186f },
        new float[] { 352f, 420f, 368f, 358f, 505f, 356f, 225f, 228f },
        new float[] { 509f, 512f, 290f, 264f, 513f, 285f, 316f, 311f },
        new float[] { 715f, -700f, 664f, -323f, -693f, 732f, -614f, 395f },
        new float[] { -11f, -208f, -435f, 461f, 333f, 453f, -435f, 339f },
    new string[] {"monkey","mono","macaco"});


    private Puzzle P6 = new Puzzle(6,6,
        new float[] { -64f, -122f, 57f, -26f, -172f, 174f },
        new float[] { -7f,312f,315f,-218f,-334f,-324f },
        new float[] { 393f,185f,172f,333f,311f,381f },
        new float[] { 254f,382f,388f,172f,299f,328f},
        new float[] { 627f,800f,555f,-526f,-683f,-635f },
        new float[] { 396f, -185f, -40f, 401f,47f,-340f },
    new string[] {"rabbit","conejo","coelho"});

    private Puzzle P7 = new Puzzle(7,7,
        new float[] { 161f,391f,71f,400f,254f,-177f,-140 },
        new float[] { 244f,-210f,-292f,48f,-100f,-113f,76f },
        new float[] { 350f,218f,503f,186f,210f,652f,637f },
        new float[] { 427f,275f,283f,271f,292f,284f,465f},
        new float[] { -713f,-697f,-576f,-241f,767f,570f,611f },
        new float[] { -319f, 27f, 403f, -438f,-51f,409f,-331f },
    new string[] {"crocodile","cocodrilo","crocodilo"});

    private Puzzle P8 = new Puzzle(8,7,
        new float[] { 372f, -223f, -14f, 223f, -56f, 196f, -90f },
        new float[] { 184f, 66f, 212f, -78f, -189f, -277f, -236f},
        new float[] { 263f, 550f, 508f, 342f, 171f, 286f, 449f },
        new float[] { 238f, 284f, 293f, 286f, 176f, 219f,320f},
        new float[] { -229f, 601f, 656f, -704f, 723f, -772f, -590f},
        new float[] { -457f, 440f, -370f, -349f, 34f,40f,372f },
    new string[] {"pig","cerdo","porco"});

    private Puzzle P9 = new Puzzle(9,8,
        new float[] { -267f, 417f, 222f, 16f, 45f, 216f, -216f, -190f },
        new float[] { 279f, -31f, 229f, 205f, -29f, -160f, 114f, -251f },
        new float[] { 467f, 161f, 251f, 349f, 314f, 335f, 524f, 449f },
        new float[] { 373f, 458f, 222f, 161f, 306f, 618f, 298f, 431f},
        new float[] { -653f, 443f, 740f, -609f, 110f, 737f, 548f, -685f},
        new float[] { -464f, 344f, 461f, 497f, 443f, -18f, -415f,30f },
    new string[] {"camel","camello","camelo"});

    private Puzzle P10 = new Puzzle(10,7,
        new float[] { -43f, -266f, -131f, 221f, 222f, 185f, -383f },
        new float[] { 84f,132f,-152f,-187f,-51f,62f,120f},
        new float[] { 158f, 457f, 280f, 193f, 542f, 191f, 154f },
        new float[] { 364f, 380f, 335f, 216f, 633f, 89f, 115f},
        new float[] { 725f, 674f, -449f, -780f, -581f, 177f, 771f},
        new float[] { 372f, -331f, 413f, 117f, -245f, 440f,26f },
    new string[] {"dog","perro","cão"});

    private Puzzle P11 = new Puzzle(11,8,
        new float[] { -327f, -289f, -56f, 249f, -13f, -15f, 300f, 331f},
        new float[] { -70f, 102f, -320f, -231f, -111f, 195f, -8f, 182f},
        new float[] { 296f, 433f, 179f, 180f, 345f, 348f, 279f, 342f},
        new float[] { 328f, 459f, 238f, 335f, 354f, 431f, 333f, 446f},
        new float[] {599f,643f,-392f,-228f,717f,-719f,47f,-716f},
        new float[] { -366f, 361f, -413f,432f,9f,248f,-432f,-279f },
    new string[] {"sheep","oveja","ovelha"});

    private Puzzle P12 = new Puzzle(12,10,
        new float[] { -362f, -295f, -70f, 214f, -35f, -146f, 138f, 403f, 197f, -90f},
        new float[] { 39f, 245f, 213f, 131f, 41f, -192f, -231f, 19f, -38f, -59f},
        new float[] { 295f, 288f, 324f, 260f, 112f, 184f, 248f, 203f, 288f, 284f},
        new float[] {248f,277f,239f,298f,112f,398f,287f,500f,735f,703f},
        new float[] {778f, -777f, 582f, 434f, 26f, 478f, -391f, -547f, -790f, 785f},
        new float[] { -343f, -440f, 24f, -413f, 476f, 368f, -432f, -14f,82f,197 },
    new string[] {"cow","vaca","vaca"});

    private Puzzle P13 = new Puzzle(13,7,
        new float[] { -278f,-269f,325f,292f,45f, 46f,46f},
        new float[] { 194f,-180f,-163f,158f,272f,-246f,31f},
        new float[] {453f,435f,362f,296f,193f,193f,193f },
        new float[] { 392f,357f,388f,251f,237f,309f,246f},
        new float[] { 700f,577f,-719f,-719f,-328f,-649f,696f},
        new float[] { -378f, 366f, 2f,-423f,-444f,408f,-47f },
    new string[] {"rhino","rinoceronte","rinoceronte"});


    private Puzzle P14 = new Puzzle(14,7,
        new float[] { 357f,-427f,-29f,-239f,-99f,50f,214f},
        new float[] { 180f,312f,255f,101f,-141f,-88f,-116f},
        new float[] {284f,156f,185f,276f,280f,308f,251f},
        new float[] {311f,237f,244f,413f,584f,608f,625f},
        new float[] {-500f,-280f,770f,577f,-793f,775f,-698f},
        new float[] { -274f, -427f, -423f, -168f, -291f, 279f, 267f },
    new string[] {"bull","toro","touro"});

    private Puzzle P15 = new Puzzle(15,9,
        new float[] { -135f,115f,-315f,-103f,205f,-120f,-6f,155f,346f},
        new float[] { -113f,-207f,271f,-337f,-352f,97f,-229f,-58f,-231f},
        new float[] {160f,182f,363f,79f,140f,278f,238f,266f,312f},
        new float[] {288f,120f,455f,246f,232f,411f,524f,210f,540f},
        new float[] {837f,-654f,-446f,-807f,149f,693f,534f,798f,-727f},
        new float[] { 425f,469f,-290f,-414f,361f,-354f,295f,-70f,94f},
    new string[] {"donkey","burro","asno"});

    private Puzzle P16 = new Puzzle(16,10,
        new float[] { -236f,-42f,-462f,277f,284f,61f,239f,48f,-102f,-277f},
        new float[] {200f,198f,-47f,-197f,171f,172f,-115f,-101f,79f,-104f},
        new float[] {137f,182f,87f,452f,199f,243f,286f,335f,444f,329f},
        new float[] {169f,235f,125f,419f,274f,273f,328f,303f,221f,242f},
        new float[] {821f,525f,746f,-647f,-699f,-168f,730f,-88f,-661f,405f},
        new float[] { -470f,-423f,-140f,350f,-71f,-434f,194f,441f,-437f,438f },
    new string[] {"mouse","ratón","rato"});
     

    /// <summary>
    /// Plain data holder for one layout. The constructor stores the array references as given, so
    /// each array needs at least num_piezas entries or loadPuzzle throws IndexOutOfRangeException.
    /// </summary>
    public class Puzzle
    {
        public int num_puzzle;
        public int num_piezas;

        /// <summary>
        /// Anchored position of each target slot.
        /// </summary>
        public float[] positions_x;
        public float[] positions_y;

        /// <summary>
        /// Width and height per piece, shared by the target, the movable copy and its collider.
        /// </summary>
        public float[] size_x;
        public float[] size_y;

        /// <summary>
        /// Anchored start position of each movable copy.
        /// </summary>
        public float[] pos_random_x;
        public float[] pos_random_y;


        /// <summary>
        /// Name strings, read at index Common.IDIOMA - 1 when the puzzle is solved.
        /// </summary>
        public string[] name;

        public Puzzle(int num_pu, int num_pi, 
            float[] pos_x, float[] pos_y,
            float[] tam_x, float[] tam_y,
            float[] ran_x, float[] ran_y, string[] n)
        {
            num_puzzle = num_pu;
            num_piezas =num_pi;
            positions_x=pos_x;
            positions_y = pos_y;
            size_x = tam_x;
            size_y = tam_y;
            pos_random_x = ran_x;
            pos_random_y = ran_y;
            name = n;
        }

    }

    /// <summary>
    /// Layout currently in play, set by loadPuzzle; every handler and coroutine reads the piece
    /// count from it.
    /// </summary>
    private Puzzle PZZ;

    // Use this for initialization
    void Start () {


        // Values of zero or below fall back to puzzle 1.
        NUM_PUZZLE_ACTUAL = Common.PUZZLE_NUMBER;
        if (NUM_PUZZLE_ACTUAL<=0) NUM_PUZZLE_ACTUAL = 1;

        // Input stays blocked until the reveal coroutines finish.
        _STOP_GAME = true;

        // Fetched before loadPuzzle because loadPuzzle plays a sound right away.
        audioSource = GetComponent<AudioSource>();

        loadPuzzle(NUM_PUZZLE_ACTUAL);
    }


	
    /// <summary>
    /// Numbers outside 1 to 16 use P3's layout, while the resource folder below is still built from
    /// num.
    /// </summary>
    public void loadPuzzle(int num)
    {
        if (num == 1) PZZ = P1;
        else if (num == 2) PZZ = P2;
        else if (num == 3) PZZ = P3;
        else if (num == 4) PZZ = P4;
        else if (num == 5) PZZ = P5;
        else if (num == 6) PZZ = P6;
        else if (num == 7) PZZ = P7;
        else if (num == 8) PZZ = P8;
        else if (num == 9) PZZ = P9;
        else if (num == 10) PZZ = P10;
        else if (num == 11) PZZ = P11;
        else if (num == 12) PZZ = P12;
        else if (num == 13) PZZ = P13;
        else if (num == 14) PZZ = P14;
        else if (num == 15) PZZ = P15;
        else if (num == 16) PZZ = P16;
        else PZZ = P3;

        // Resource folder for this puzzle; for example, num 5 gives Sprites/Game9/5/.
        string s = "Sprites/Game9/" + num+"/";

        baseImage.texture = Resources.Load<Texture>(s+"_base");
        baseBlack.texture = Resources.Load<Texture>(s + "_base2");

        for (int i = 0; i < PZZ.num_piezas; i++)
        {
            // Cleared only for the pieces this puzzle uses.
            piezas_ok[i] = false;

            string sss = "Sprites/Game9/" + num + "/" + name_images[i];

            //pieza fija
            piezas_fijas[i].texture = Resources.Load<Texture>(sss);
            // The target is placed at its final spot but fully transparent, so the base picture
            // shows through until the piece is filled in.
            piezas_fijas[i].rectTransform.anchoredPosition = new Vector3(PZZ.positions_x[i], PZZ.positions_y[i], 0f);
            piezas_fijas[i].rectTransform.sizeDelta = new Vector2(PZZ.size_x[i], PZZ.size_y[i]);
            piezas_fijas[i].color = new Color(1f, 1f, 1f, 0f);

            //pieza movil
            piezas_mov[i].texture = Resources.Load<Texture>(sss);
            // The movable copy starts at its scatter position, also transparent until
            // animAparecerPiezas reveals it.
            piezas_mov[i].rectTransform.anchoredPosition = new Vector3(PZZ.pos_random_x[i], PZZ.pos_random_y[i], 0f);
            piezas_mov[i].rectTransform.sizeDelta = new Vector2(PZZ.size_x[i], PZZ.size_y[i]);
            piezas_mov[i].color = new Color(1f, 1f, 1f, 0f);
            // The collider matches the piece size so the hit test in OnPointerDown covers the
            // visible piece.
            piezas_mov[i].GetComponent<BoxCollider2D>().size = new Vector3(PZZ.size_x[i], PZZ.size_y[i], 0f);
        }

        audioSource.PlayOneShot(soundIni);

        // Starts the chain: after two seconds the base fades, then the pieces appear and input
        // opens.
        StartCoroutine(animDesaparecerPuzzle(2f));
        
    }


    /// <summary>
    /// Ignored while input is blocked or a piece is already held. The loop does not break, so where
    /// colliders overlap the highest index wins; for example, a press inside pieces 2 and 5 selects
    /// 5.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (_STOP_GAME || POS_PIEZA_ACTUAL != -1) return;

        for (int i = 0; i < PZZ.num_piezas; i++)
        {
            BoxCollider2D col = piezas_mov[i].GetComponent<BoxCollider2D>();
            
            // Tests the pointer's screen position against the collider's bounds.
            if (col.bounds.Contains(eventData.position))
            {
                POS_PIEZA_ACTUAL = i;
                fingerID = eventData.pointerId;
            }
        }

        if (POS_PIEZA_ACTUAL == -1) return;
        
        // Pieces already placed cannot be picked up again, so the selection is dropped.
        if (piezas_ok[POS_PIEZA_ACTUAL])
        {
            POS_PIEZA_ACTUAL = -1;
        }
    }

    /// <summary>
    /// Only the pointer that grabbed the piece moves it, and the piece's world position is set
    /// straight to the pointer with no offset from where it was grabbed.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (POS_PIEZA_ACTUAL == -1) return;
        if (eventData.pointerId != fingerID) return;
        piezas_mov[POS_PIEZA_ACTUAL].rectTransform.position = eventData.position;
    }

    /// <summary>
    /// Ignored unless a piece is held by this same pointer.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
       if(POS_PIEZA_ACTUAL == -1 || _STOP_GAME) return;
        if (eventData.pointerId != fingerID) return;
        // Released before the checks so the next press can come from any pointer.
        fingerID = -1;

        // Drop point in local coordinates, compared with the target's local position.
        Vector3 posFixed = piezas_mov[POS_PIEZA_ACTUAL].rectTransform.localPosition;

        float w = _RADIO;
        float h = _RADIO;
        // The rect is built at the origin and then recentred on the target. For example, a target
        // at (387, -79) gives x from 322 to 452 and y from -144 to -14, so a drop at (440, -30) is
        // inside.
        Rect rectFixed = new Rect(0, 0, w, h);
        rectFixed.center = piezas_fijas[POS_PIEZA_ACTUAL].rectTransform.localPosition;
        
        // A miss leaves the piece where it was dropped; it does not return to its start.
        if (rectFixed.Contains(posFixed))
        {
            audioSource.PlayOneShot(soundOK);
            
            piezas_ok[POS_PIEZA_ACTUAL] = true;
            // Hiding the movable copy and making the target opaque swaps the loose piece for the
            // fixed one.
            piezas_mov[POS_PIEZA_ACTUAL].gameObject.SetActive(false);
            piezas_fijas[POS_PIEZA_ACTUAL].color = new Color(1f, 1f, 1f, 1f);

        }

        // Scans every piece this puzzle uses after each drop, whether the drop hit or not.
        bool puzzle_ok = true;

        for (int i = 0; i < PZZ.num_piezas; i++)
        {
            if (!piezas_ok[i]) puzzle_ok = false;
        }

        if(puzzle_ok)
        {
            // Blocks further input while the ending plays.
            _STOP_GAME = true;


            audioSource.PlayOneShot(soundIni);
            
            // The base picture goes back to full opacity, and animAparecerPuzzle then makes the
            // targets transparent again one at a time so the whole picture shows.
            var tmpAparecer = baseImage.color;
            tmpAparecer.a = 1f;
            baseImage.color = tmpAparecer;

            StartCoroutine(animAparecerPuzzle());

            name_layer.SetActive(true);

            // Name picked by language: Common.IDIOMA 1 reads the first entry and 3 the third.
            txt_puzzle_name.SetText(PZZ.name[Common.IDIOMA-1]);

            StartCoroutine(playSoundDelayed(1.0f));
            
            // Stores the next puzzle number with wrap-around: 5 gives 6, and 16 gives (16 % 16) +
            // 1 = 1.
            Common.PUZZLE_NUMBER= (NUM_PUZZLE_ACTUAL % NUM_TOTAL_PUZZLES)+1;

            // The win layer appears at three seconds, after the spoken name has started at one
            // second.
            StartCoroutine(loadWinLayer(3.0f));
        }
        // Reset on both a hit and a miss so the next press can choose a piece.
        POS_PIEZA_ACTUAL = -1;
}
    
    /// <summary>
    /// Waits, then loads and plays the spoken name from a folder per language and a file named by
    /// the puzzle number; for example, language 2 and puzzle 7 give Sounds/puzzles/2/7.
    /// </summary>
    IEnumerator playSoundDelayed(float tiempoEspera)
    {
        yield return new WaitForSeconds(tiempoEspera);
        var audio_puzzle = Resources.Load<AudioClip>("Sounds/puzzles/" + Common.IDIOMA + "/" + PZZ.num_puzzle);
        audioSource.PlayOneShot(audio_puzzle);
    }


    /// <summary>
    /// Swaps the name layer for the win layer after the delay.
    /// </summary>
    IEnumerator loadWinLayer(float tiempoEspera)
    {
        yield return new WaitForSeconds(tiempoEspera);
        name_layer.SetActive(false);
         _winLayer.SetActive(true);        
    }



    /// <summary>
    /// After the delay, sets the base to full opacity and lowers alpha by 0.05 per step until it is
    /// 0.06 or less. From 1 that takes 19 steps and stops near 0.05, leaving the picture faintly
    /// visible. A 0.001-second wait still yields at least a frame, so each step lasts about one
    /// frame.
    /// </summary>
    IEnumerator animDesaparecerPuzzle(float tiempoEspera)
    {
        yield return new WaitForSeconds(tiempoEspera);
        
        var tmpDesapareixer = baseImage.color;
        tmpDesapareixer.a = 1f;
        baseImage.color = tmpDesapareixer;

        while (tmpDesapareixer.a > 0.06f)
        {
            tmpDesapareixer.a -= 0.05f;
            baseImage.color = tmpDesapareixer;
            yield return new WaitForSeconds(0.001f);
        }



        // The reveal starts only after the fade ends, so input opens after both have finished.
        StartCoroutine(animAparecerPiezas(0f));
    }


    /// <summary>
    /// Returns each target to transparent at 0.2-second intervals so the opaque base shows through
    /// as they clear; for example, 8 pieces take 1.6 seconds.
    /// </summary>
    IEnumerator animAparecerPuzzle()
    {
        int i = 0;

        while (i < PZZ.num_piezas)
        {
            piezas_fijas[i].color = new Color(1f, 1f, 1f, 0f);
            yield return new WaitForSeconds(0.2f);
            i++;
        }
    }

    /// <summary>
    /// Shows each movable piece with a sound at 0.3-second intervals, then opens input; for
    /// example, 8 pieces take 2.4 seconds.
    /// </summary>
    IEnumerator animAparecerPiezas(float tiempoEspera)
    {
        int i = 0;
        while (i < PZZ.num_piezas)
        {
            piezas_mov[i].color = new Color(1f, 1f, 1f, 1f);
            audioSource.PlayOneShot(soundAparecePieza);
            yield return new WaitForSeconds(0.3f);
            i++;
        }
        // The only place _STOP_GAME turns false, so pointer input works only after the last piece
        // is visible.
        _STOP_GAME = false;
    }
}

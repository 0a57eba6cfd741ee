/*
 * Runs a tile-matching game in rounds. Each round picks a random row of a fixed table, fills the
 * left, right and four slot images from lista_fichas, and scatters copies of the slots over
 * shuffled positions. Drop handlers set the static acierto flag on a match; Update polls it,
 * lights the next boat image and starts a new round one second later. Once every boat image is
 * lit, the win layer shows and no further rounds start.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MinijuegoFichas : MonoBehaviour
{


    public List<UnityEngine.Texture> lista_fichas;

    /// <summary>
    /// Each row holds six indices into lista_fichas: column 0 is the left tile, 1 the right, and 2
    /// to 5 the four slots; column 2 is also the tile shown in the middle.
    /// </summary>
    private int[,] lista_jugadas;

    /// <summary>
    /// Only the first round shows the middle tile at once instead of blanking it.
    /// </summary>
    bool primeraJugada = true;

    public List<UnityEngine.Transform> lista_posiciones;

    /// <summary>
    /// Positions still free in the current round; entries are removed as copies are placed, so no
    /// two copies share one.
    /// </summary>
    private List<UnityEngine.Transform> lista_posiciones_copia;

    private GameObject[] lista_slots;

    public Texture textureVacio;

    /// <summary>
    /// Static so the slot drop handlers can report a match without a reference; it is cleared once
    /// Update consumes it.
    /// </summary>
    public static bool acierto = false;

    public RawImage[] textureBarcos;

    private GameObject slot1;
    private GameObject slot2;
    private GameObject slot3;
    private GameObject slot4;
    public RawImage fichaMedio;
    public RawImage fichaIzquierda;
    public RawImage fichaDerecha;

    int numeroAciertos;

    /// <summary>
    /// Set once all boat images are lit; Update and crearFichas both return early afterwards.
    /// </summary>
    bool _STOP_GAME;

    int numeroRandom = 0;

    // public parameters

    public GameObject _winLayer;

    void Start()
    {

        lista_posiciones_copia = new List<Transform>();

        // número de posibles jugadas.
        lista_jugadas = new int[,] {

            {1,22,9,12,34,28},
            {13,28,10,17,1,31},
            {2,21,15,12,31,30},
            {3,26,22,1,30,21},
            {4,30,29,32,16,12},
            {5,33,35,12,22,1},
            {6,2,0,7,9,12},
            {7,5,6,8,9,16},
            {8,27,16,18,28,35},
            {9,12,20,30,29,21},
            {10,31,29,1,4,9},
            {11,3,30,6,19,21},
            {12,9,1,33,25,29},
            {13,21,9,18,19,7},
            {14,32,17,0,5,21},
            {15,6,19,14,8,13},
            {16,4,24,19,6,22},
            {17,23,33,15,21,29},
            {18,10,1,15,24,17},
            {19,28,10,1,4,29},
            {20,6,13,21,14,7},
            {21,30,23,25,35,31},
            {22,13,26,8,1,10},
            {23,4,30,2,21,34},
            {24,5,0,1,2,3},
            {25,12,8,14,27,32},
            {26,8,13,27,31,30},
            {27,2,18,0,6,9},
            {28,22,27,1,15,32},
            {29,9,31,25,12,7},
            {30,10,1,20,15,32},
            {31,21,9,5,8,33},
            {32,18,15,2,28,19},
            {33,0,18,1,19,32},
            {34,16,26,35,5,3},
            {35,16,32,8,29,30},
            {7,3,6,1,2,0},
			{12,22,3,14,18,35},
			{21,16,20,7,25,12},
			{32,5,12,6,17,27}
		};

		// búsqueda de lugares donde colocar las imágenes

		slot1 = gameObject.transform.Find("SLOT1").gameObject;
		slot2 = gameObject.transform.Find("SLOT2").gameObject;
		slot3 = gameObject.transform.Find("SLOT3").gameObject;
		slot4 = gameObject.transform.Find("SLOT4").gameObject;

        numeroAciertos = 0;
        primeraJugada = true;
		crearFichas();
	}

    void Update()
    {

        if (_STOP_GAME)
            return;

        // Cancelling the pending reveal stops one scheduled in this round from firing about three
        // seconds into the next round, since mostrarFicha reads numeroRandom when it runs.
        if (acierto)
		{

            // cancelamos la aparición pendiente de la ficha del medio.
            CancelInvoke("mostrarFicha");

            // With three boat images, the third match raises numeroAciertos to 3, which reaches
            // Length and ends the game.
            textureBarcos[numeroAciertos].color = new Color(1, 1, 1, 1);
			numeroAciertos++;

            if(numeroAciertos >= textureBarcos.Length) {

                _STOP_GAME = true;
                _winLayer.SetActive(true);
                

            }

			// Clearing the flag before scheduling keeps the same match from lighting another image
			// and queueing another round on the next frame.
			acierto = false;

            // después de 1s creamos nuevas fichas
			Invoke("crearFichas", 1);

		}

	}

	void crearFichas()
    {

        if (_STOP_GAME)
            return;
	
		lista_posiciones_copia = new List<Transform>();

		// Reactivamos medio
		fichaMedio.GetComponent<RawImage>().raycastTarget = true;

        // Buscar game objects con tag -> cloned
        GameObject[] clonedObjects = GameObject.FindGameObjectsWithTag("cloned");
        // Removes the previous round's slot copies and the matched copies, which all carry the
        // cloned tag.
        foreach (GameObject clonado in clonedObjects) {
            Destroy(clonado);
        }

        for (int i = 0; i < lista_posiciones.Count; i++)
        {
            lista_posiciones_copia.Add(lista_posiciones[i]);
        }



        // En este punto se van cargando todas las diferentes

        // imágenes

        numeroRandom = UnityEngine.Random.Range(0, lista_jugadas.Length / 6);

        // Length of a 2D array counts every element: 40 rows of 6 give 240, divided by 6 gives 40,
        // so Range picks a row from 0 to 39.
        fichaIzquierda.texture = lista_fichas[lista_jugadas[numeroRandom,0]];
        fichaDerecha.texture = lista_fichas[lista_jugadas[numeroRandom,1]];
        slot1.GetComponent<RawImage>().texture = lista_fichas[lista_jugadas[numeroRandom,2]];
        slot2.GetComponent<RawImage>().texture = lista_fichas[lista_jugadas[numeroRandom,3]];
        slot3.GetComponent<RawImage>().texture = lista_fichas[lista_jugadas[numeroRandom,4]];
        slot4.GetComponent<RawImage>().texture = lista_fichas[lista_jugadas[numeroRandom,5]];

        // activamos los posibles slots
        slot1.GetComponent<RawImage>().raycastTarget = true;
        slot2.GetComponent<RawImage>().raycastTarget = true;
        slot3.GetComponent<RawImage>().raycastTarget = true;
        slot4.GetComponent<RawImage>().raycastTarget = true;



        // hacemos invisible enseñar primera ficha

        // Con la excepción de la primera jugada

        if (primeraJugada)
        {
            fichaMedio.texture = lista_fichas[lista_jugadas[numeroRandom, 2]];
            primeraJugada = false;
        }
        else
        {
            fichaMedio.texture = textureVacio;
            // a los 4 segundos de memorización se devela.
            Invoke("mostrarFicha", 4);
        }

        // instanciamos copias
        GameObject obj1 = Instantiate(slot1);
        GameObject obj2 = Instantiate(slot2);
        GameObject obj3 = Instantiate(slot3);
        GameObject obj4 = Instantiate(slot4);

        // cambiamos el nombre del objeto correcto (cambio del nombre del clone)
        obj1.GetComponent<RectTransform>().localScale = slot1.GetComponent<RectTransform>().localScale;
        // Unity names clones with a (Clone) suffix; renaming the copy of slot1, which holds the
        // middle tile's texture, gives it a fixed name that drop handlers can match.
        obj1.name = "CORRECTO";

        lista_slots = new GameObject[] { obj1, obj2, obj3, obj4 };

        // Ponemos las imágenes de forma aleatoria
        for (int i = 0; i < lista_posiciones.Count; i++)
        {

            // Picks one of the remaining positions and removes it below, so the four copies land
            // on four different positions in random order.
            int randomPos = UnityEngine.Random.Range(0, lista_posiciones_copia.Count);

            // worldPositionStays false keeps the copy's local layout values; its world position is
            // then set from the chosen marker.
            lista_slots[i].transform.SetParent(this.transform, false);
            lista_slots[i].transform.position = lista_posiciones_copia[randomPos].position;
            lista_slots[i].gameObject.SetActive(true);
            lista_slots[i].tag = "cloned";
            lista_posiciones_copia.RemoveAt(randomPos);
        }
    }

    /// <summary>
    /// Invoked by name four seconds after a round starts, so it shows the tile of whichever row is
    /// current at that moment.
    /// </summary>
    void mostrarFicha() {
        fichaMedio.texture = lista_fichas[lista_jugadas[numeroRandom,2]];
    }

}

/*
 * Runs a spinning-wheel game in which the player drags a lever and releasing it spins an arrow.
 * The slot where the arrow stops picks one of eight items, and that item's picture, caption and
 * two sound clips are then shown and played. cambiarModo picks the category, and cargarRecursos
 * loads that category's sprites, clips and captions for the current language. The touch handlers
 * raise anguloActual while the lever is pulled, and OnTouchEnd turns it into a target angle and a
 * duration for the rotarFlecha coroutine, which ends in pararFlecha. _STOP_PALANCA stays set from
 * release until ocultarCapaSuperior clears it, and while it is set it blocks mode changes and new
 * pulls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Game1_Script : MonoBehaviour {

	public GameObject capaSuperior;
	public Text capaSuperiorTexto;
	public Image capaSuperiorImagen;
	public GameObject flecha;
	public GameObject palanca;
	public AudioClip soundPalanca;
	public AudioClip soundRuleta;
	private Collider2D colliderPalanca;
	public Transform posInicial;
	public Transform posFinal;

	public GameObject[] array_objetos;

	public AudioClip touchSound;
	public Image imgMode1;
	public Image imgMode2;
	public Image imgMode3;

	private int MODE = 0; 		//0->ANIMALES, 1->VEHICULOS, 2->FORMAS
	
	private AudioSource source;
	private AudioClip[] array_sounds;
	private AudioClip[] array_names;
	private Sprite[] array_sprites;
	private int _position;

	/// <summary>
	/// Captions for the eight slots, refilled by cargarRecursos from the selected table; the index
	/// is the slot number returned by calcularPosicion.
	/// </summary>
	private string[] array_text_name = new string[]{"1","2","3","4","5","6","7","8"};
	/// <summary>
	/// Each table has one row per language, read as row Common.IDIOMA-1, and eight columns in slot
	/// order, which must match the order of the loaded sprites and clips.
	/// </summary>
	public string[,] text_animals = {{"frog","pig","sheep","monkey","dog","chick","lion","cat"},
									  {"rana","cerdo","oveja","mono","perro","pollito","león","gato"},
									  {"rã","porco","ovelha","macaco","cão","pintinho","leão","gato"}};
	public string[,] text_vehicles = {{"car","airplane","train","helicopter","motorcycle","ship","ambulance","police"},
									   {"coche","avión","tren","helicóptero","moto","barco","ambulancia","policía"},
									   {"carro","avião","trem","helicóptero","motocicleta","barco","ambulância","polícia"}};
	public string[,] text_formes = {{"triangle","circle","square","star","rectangle","diamond","pentagon","hexagon"},
									 {"triángulo","círculo","cuadrado","estrella","rectángulo","rombo","pentágono","hexágono"},
									 {"triângulo","círculo","quadrado","estrela","retângulo","losango","pentágono","hexágono"}};

	/// <summary>
	/// The lever's rotation is anguloInicial minus anguloActual, so an untouched lever sits at 357°
	/// and a full pull of 67° (diffAnguloInicial) brings it to 290°.
	/// </summary>
	private int anguloInicial = 357;
	private int anguloFinal = 290;

	private float distanciaEntrePuntos;
	private int diffAnguloInicial;
	/// <summary>
	/// Pull depth in degrees, from 0 to diffAnguloInicial; it only grows during a drag and is wound
	/// back by Update after release.
	/// </summary>
	private float anguloActual;
	private bool _STOP_PALANCA;
	private bool palancaSeleccionada;

	void Awake(){
		source = GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () {
        colliderPalanca = palanca.GetComponent<Collider2D>();
		diffAnguloInicial = anguloInicial-anguloFinal;
		// Full pull length in world units; drags farther than this are clamped to it in
		// OnTouchMove.
		distanciaEntrePuntos = Vector3.Distance(posInicial.position, posFinal.position);
		cambiarModo(0);
	}

	public void cambiarModo(int num){
		// Ignored while a spin runs or its result is shown, so the clips and captions can't be
		// swapped under the pending slot.
		if(_STOP_PALANCA) return;

		source.PlayOneShot(touchSound);
		MODE = num;
		// The selected mode's button is tinted black and the other two white; any value other than
		// 0 or 1 selects the third mode.
		if(MODE == 0){
			imgMode1.color = Color.black;
			imgMode2.color = Color.white;
			imgMode3.color = Color.white;
		} else if(MODE == 1){
			imgMode1.color = Color.white;
			imgMode2.color = Color.black;
			imgMode3.color = Color.white;
		} else {
			imgMode1.color = Color.white;
			imgMode2.color = Color.white;
			imgMode3.color = Color.black;
		}
		cargarRecursos();
	}

	void cargarRecursos(){
		string path_sprite00 = string.Empty;
		string path_sprite01 = string.Empty;
		string path_sound = string.Empty;
		string path_name = string.Empty;
		
		// Vehicles and shapes use one sprite folder for both the wheel and the result image, and
		// for shapes the sound clips and name clips come from the same language folder.
		if(MODE == 0){
			path_sprite00 = "Sprites/Game1/animals";
			path_sprite01 = "Sprites/Game1/animals_real";
			path_sound = "Sounds/animals/sounds";
			path_name = "Sounds/animals/"+((int)Common.IDIOMA);

			for(int i=0; i<8; i++){
				array_text_name[i] = text_animals[Common.IDIOMA-1,i];
			}
		} else if(MODE == 1){
			path_sprite00 = "Sprites/Game1/vehicles";
			path_sprite01 = "Sprites/Game1/vehicles";
			path_sound = "Sounds/vehicles/sounds";
			path_name = "Sounds/vehicles/"+((int)Common.IDIOMA);
			
			for(int i=0; i<8; i++){
				array_text_name[i] = text_vehicles[Common.IDIOMA-1,i];
			}
		} else {
			path_sprite00 = "Sprites/Game1/formes";
			path_sprite01 = "Sprites/Game1/formes";
			path_sound = "Sounds/formes/"+((int)Common.IDIOMA);
			path_name = "Sounds/formes/"+((int)Common.IDIOMA);
			
			for(int i=0; i<8; i++){
				array_text_name[i] = text_formes[Common.IDIOMA-1,i];
			}
		}
		
		// Sprites go to array_objetos by index, so the folder must hold at least as many sprites
		// as there are objects, in slot order.
		Sprite[] oneSprite = Resources.LoadAll<Sprite>(path_sprite00);
		for (int i=0; i < array_objetos.Length; i++) {
			SpriteRenderer _meshRender = array_objetos [i].GetComponent<SpriteRenderer> ();
			_meshRender.sprite = oneSprite [i];
		}

		array_sprites = Resources.LoadAll<Sprite>(path_sprite01);
		array_sounds = Resources.LoadAll<AudioClip>(path_sound);
		array_names = Resources.LoadAll<AudioClip>(path_name);
	}

	// Update is called once per frame
	void Update () {
		// After release the lever springs back by 0.5° per frame until anguloActual reaches 0; a
		// full 67° pull takes 134 frames.
		if(_STOP_PALANCA == true && anguloActual>0){
			anguloActual = anguloActual - 0.5f;
			palanca.transform.rotation = Quaternion.Euler(0,0,anguloInicial-anguloActual);
		}
	}

	private void OnTouchBegin(object[] evt)
    {
        if(_STOP_PALANCA) return;

        Vector2 position = (Vector2)evt[0];

        Vector3 _worldposition = Camera.main.ScreenToWorldPoint(position);
        // z is zeroed so the point lies in the 2D collider's plane before the bounds test.
        _worldposition.z = 0;

        if(colliderPalanca.bounds.Contains(_worldposition) == true) {
            palancaSeleccionada = true;
            source.PlayOneShot(soundPalanca);
        }
    }

	private void OnTouchMove(object[] evt) {
		if(_STOP_PALANCA) return;

		Vector2 position = (Vector2)evt[0];
		if(palancaSeleccionada) {
			Vector3 _worldposition = Camera.main.ScreenToWorldPoint(position);
        	_worldposition.z = 0;
			
			// Depth is the straight-line distance from the start point, so moving the finger away
			// in any direction counts as pulling.
			float distanciaActual = Vector3.Distance(posInicial.position, _worldposition);
			// The clamp keeps the rule-of-three result at most 67°; for example, half the full
			// distance maps to 33.5°.
			if(distanciaActual > distanciaEntrePuntos){
				distanciaActual = distanciaEntrePuntos;
			}

			//REGLA DE TRES
			float _angle = (diffAnguloInicial*distanciaActual)/distanciaEntrePuntos;

			//POSICION ACTUAL PALANCA
			if(_angle > anguloActual){
				// Only a deeper pull moves the lever, so easing back during a drag leaves it where
				// it was.
				anguloActual = _angle;
				palanca.transform.rotation = Quaternion.Euler(0,0,anguloInicial-anguloActual);
			}
		}
	}

	private void OnTouchEnd(object[] evt) {
		// Any release lets go of the lever; a release with no pull does nothing else.
		palancaSeleccionada = false;
		if(_STOP_PALANCA || anguloActual <= 0) return;

		_STOP_PALANCA = true;

		// The target angle grows with the pull: a full 67° pull gives 1005–1340°, about three to
		// four turns, and a 10° pull gives 150–200°.
		float minAngle = anguloActual*15;
		float maxAngle = anguloActual*20;
		float randomAngle = Random.Range(minAngle,maxAngle);

		//ANGULO FINAL
		float timeInSeconds = (diffAnguloInicial*0.40f)/anguloActual;
		// timeInSeconds is inverted in rotarFlecha, so the spin lasts 1/timeInSeconds seconds: a
		// full pull gives 0.4 and 2.5 s, and a 33.5° pull gives 0.8 and 1.25 s.
		int _pos = calcularPosicion(randomAngle);
		// If the computed slot matches the previous result, the target is moved on 50°, the widest
		// sector, so it leaves that slot. _position is 0 before the first spin.
		if(_pos == _position){
			randomAngle = randomAngle + 50;
		}

		source.PlayOneShot(soundRuleta);
		StartCoroutine(rotarFlecha(timeInSeconds,randomAngle));
	}

	//Función para rotar la flecha
    public  IEnumerator rotarFlecha(float _rotateSpeed, float angle) { 
        // The loop runs for rate seconds of frame time. Vector3.Lerp on Euler angles doesn't wrap
        // at 360, so a target of 1005° makes the arrow sweep almost three full turns.
        float rate = 1.0f/_rotateSpeed;
        float timeScale = 0.0f;
        
        Vector3 rotacionInicial = flecha.transform.eulerAngles;
        Vector3 rotacionFinal = new Vector3(0,0, angle);

        while (timeScale < rate) {
            timeScale += Time.deltaTime;
            flecha.transform.eulerAngles = Vector3.Lerp(rotacionInicial,rotacionFinal, timeScale/rate);
            yield return new WaitForEndOfFrame();
        }
        // The slot is computed from the target angle passed in, not from the arrow's transform,
        // which reports angles reduced to 0–360.
        pararFlecha(angle);
    }

	public int calcularPosicion(float angle){
		// Sectors are uneven: 321–359 → 0, 271–<321 → 1, 221–<271 → 2, 181–<221 → 3, 141–<181 → 4,
		// 91–<141 → 5, 41–<91 → 6, 0–<41 → 7. For example, 1005 % 360 = 285 gives slot 1, and a
		// negative angle returns 0.
		float _angle = angle % 360;

		if(_angle >= 321){
			return 0;
		} else if(_angle >= 271){
			return 1;
		} else if(_angle >= 221){
			return 2;
		} else if(_angle >= 181){
			return 3;
		} else if(_angle >= 141){
			return 4;
		} else if(_angle >= 91){
			return 5;
		} else if(_angle >= 41){
			return 6;
		} else if(_angle >= 0){
			return 7;
		}
		return 0;
	}

	public void pararFlecha(float angle){
		// Stops the spin sound before the name clip; the overlay and the item's own sound follow
		// 1.5 s later through mostrarCapaSuperior.
		source.Stop();
		_position = calcularPosicion(angle);
		reproducirNombre();

		capaSuperiorImagen.sprite = array_sprites[_position];
		capaSuperiorTexto.text = array_text_name[_position];

		StartCoroutine(mostrarCapaSuperior(1.5F));
	}

	public IEnumerator mostrarCapaSuperior(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        capaSuperior.SetActive(true);
        reproducirSonido();
    }

	public void ocultarCapaSuperior(){
		capaSuperior.SetActive(false);
		// Hiding the result re-enables the lever and mode buttons and zeroes the pull, so the next
		// drag starts from 0°.
		_STOP_PALANCA = false;
		anguloActual = 0;
	}

	public void reproducirNombre(){
		// Each play first cuts off any clip still playing on the shared AudioSource.
		source.Stop();
		source.PlayOneShot(array_names[_position]);
	}

	public void reproducirSonido(){
		source.Stop();
		source.PlayOneShot(array_sounds[_position]);
	}
}

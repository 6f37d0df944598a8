using UnityEngine;

/// <summary>
/// Game res.
/// </summary>
public class GameResR : MonoBehaviour
{

	/// <summary>
	/// Prefab arrays handed to the weapon and map managers when play starts.
	/// </summary>
	public GameObject[] weapons;
	public GameObject[] maps;

	public GameObject hitWallEffect;
	public GameObject bloodOutEffectGreen;
	public GameObject bloodOutEffectRed;

	public GameObject playerbloodOutEffect;
	public ParticleSystem fireEffect;

	public GameObject zombieDieExplosion;

	public GameObject decoy;
	public Material skybox1;
	public Material skybox2;
	public Transform lineEf;
	public Transform bombalone;
	public static string c="ZT";



	// Use this for initialization
	void Start ()
	{
	}



	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnDestroy ()
	{
		Debug.Log ("GameResR Destroy");
	}
}

/*
 * On start, spawns the game prefab at its stored pose unless an object tagged GamePlay already
 * exists.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour
{
    public Transform game;

	void Start()
	{
        GameObject gj = GameObject.FindGameObjectWithTag("GamePlay");
	
		if (gj == null)
		{
            Instantiate(game, game.position, game.rotation);			
		}	
	
	}
	
	void Update ()
	{
	
	}
}

/*
 * Animates a sprite sheet by moving the material's texture offset one cell at a time. Awake scales
 * the texture to one cell and works out the start offset. Update starts changement whenever
 * playOnStart is set. The coroutine clears the flag, applies an offset, waits tempsSprites
 * seconds, advances the cell and sets the flag again, so only one step runs at a time.
 */
using UnityEngine;
using System.Collections;

public class Sprites : MonoBehaviour {

	public Texture2D texture;
	public int tailleImgSprite;
	private float spriteLargeur;
	private float spriteHauteur;

	public float tempsSprites;
	public float nbrSpritesParLigne;
	public float nbrColonnesSprite;

	public float startNumberSprite;
	public float stopNumberSprite;

	public bool playOnStart = false;
	private float startSpriteX;
	private float startSpriteY;
	private float focusSprite;

	private float positionSpriteX;
	private float positionSpriteY;

	public bool spritePlusieursLignes = false;
	public float StartRowY;

	bool first = true;


	void Awake()
	{
		if(nbrColonnesSprite >1)
		{
			spriteLargeur = 1f / nbrSpritesParLigne;
			spriteHauteur =  1f / nbrColonnesSprite;

			// Texture offsets count from the bottom, so rows go down from 1: with 4 rows, a height
			// of 0.25 and StartRowY 1 give Y 0.75.
			startSpriteY = 1 - spriteHauteur*StartRowY;
			positionSpriteY = startSpriteY;
		}

		else
		{
			spriteLargeur = 1f / nbrSpritesParLigne;
			spriteHauteur = 1;
			positionSpriteY = 0;

		}


		renderer.material.mainTextureScale = new Vector2(spriteLargeur, spriteHauteur);


		startSpriteX = spriteLargeur *startNumberSprite;



		focusSprite = startNumberSprite;
	}



	void Update () 
	{
		if(playOnStart)
		{
		StartCoroutine(changement());
			
		}
	}


	IEnumerator changement()
	{
		playOnStart = false;
			if(first)
			{
			renderer.material.mainTextureOffset = new Vector2(startSpriteX,startSpriteY);
			first = false;
			}
			
			else
			{
			renderer.material.mainTextureOffset = new Vector2(positionSpriteX,positionSpriteY);
			}


			yield return new WaitForSeconds(tempsSprites);
			if (focusSprite<=stopNumberSprite)
			{
				if(focusSprite == startNumberSprite && first)
				{
				focusSprite +=1;

				first = false;
				}
					
				// Moves right while X is at most 0.5; once X passes that, it drops one row and
				// resets X to 0.
				if(positionSpriteX*2<=1)
				{
				positionSpriteX +=spriteLargeur;

				focusSprite +=1;
				}
				
				if(positionSpriteX*2>1)
				{
				positionSpriteY -=spriteHauteur;
				positionSpriteX = 0;
				focusSprite +=1;

				}
			}

			// Past stopNumberSprite, the position and the counter go back to the start cell.
			if(focusSprite > stopNumberSprite)
			{
			positionSpriteX = startSpriteX;
			positionSpriteY = startSpriteY;

				if (positionSpriteX == 0)
				{
				playOnStart = true;
				first = true;

				}

			focusSprite = startNumberSprite;

			}
		

		playOnStart = true;
	}

}

/*
 * Scrolls background layers at their own speeds and recycles their sprites endlessly. Each layer
 * keeps a visible and a next sprite; when the visible one leaves the screen on the left, it is
 * moved behind the next one and the two swap roles. The static LAYER_DAMPING scales damped layers:
 * Start sets it to 1 and the GameOver event sets it to 0, which halts those layers.
 */
using UnityEngine;

/// <summary>
/// The camera shortcut used in Update relies on this component.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ParallaxSystem : MonoBehaviour {
    /// <summary>
    /// layerSpeeds, isAffectedByDamping and maxXOffset are indexed like layersParentTransform, so
    /// each needs at least as many entries.
    /// </summary>
    public float[] layerSpeeds;
    public Transform[] layersParentTransform;

    public bool[] isAffectedByDamping;
    public float[] maxXOffset;

    SpriteRenderer[] nextLayers, visibleLayers;
    SpriteRenderer[][] layerSprites;
    int[] currentRandomLayer;
    public static float LAYER_DAMPING = 1;

    void Awake() {
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameOver, OnGameOver);
    }

    public void OnGameOver() {
        LAYER_DAMPING = 0;
    }

	void Start () {
        LAYER_DAMPING = 1;

        visibleLayers = new SpriteRenderer[layersParentTransform.Length];
        nextLayers = new SpriteRenderer[layersParentTransform.Length];
        layerSprites = new SpriteRenderer[layersParentTransform.Length][];
        currentRandomLayer = new int[layersParentTransform.Length];

        for(int counter = 0; counter < layersParentTransform.Length; counter++) {
            layerSprites[counter] = new SpriteRenderer[layersParentTransform[counter].childCount];
            int index = 0;
            // Children after the first are pushed ahead by the first sprite's width plus a random
            // gap between 0 and maxXOffset.
            foreach(Transform layerSprite in layersParentTransform[counter].transform) {
                layerSprites[counter][index] = layerSprite.GetComponent<SpriteRenderer>();
                if(index > 0) {
                    layerSprite.position = layerSprite.position + new Vector3(0, 0, layerSprites[counter][0].sprite.bounds.size.x + Random.Range(0, maxXOffset[counter]));
                }
                index++;
            }
        }

        for(int counter = 0; counter < layersParentTransform.Length; counter++) {
            visibleLayers[counter] = layerSprites[counter][0];

            SpriteRenderer instantiatedLayer = null;
            // With several children the next sprite is a random one from index 1 up, while a layer
            // with one child gets a clone so that two sprites can alternate.
            if(layerSprites[counter].Length > 1) {
                currentRandomLayer[counter] = Random.Range(1, layerSprites[counter].Length);
                instantiatedLayer = layerSprites[counter][currentRandomLayer[counter]];
            }
            else {
                instantiatedLayer = Instantiate(layerSprites[counter][0]) as SpriteRenderer;
            }

            instantiatedLayer.transform.position = visibleLayers[counter].transform.position + new Vector3(0, 0, layerSprites[counter][0].sprite.bounds.size.x + Random.Range(0, maxXOffset[counter]));

            nextLayers[counter] = instantiatedLayer;
        }
	}
	
	void Update () {
        for (int counter = 0; counter < layerSprites.Length; counter++) {
            float layerDamping = LAYER_DAMPING;
            // Layers not marked as damped always move at full speed, so they keep scrolling after
            // game over.
            if(!isAffectedByDamping[counter]) {
                layerDamping = 1;
            }

            visibleLayers[counter].transform.Translate(-transform.forward * layerDamping * layerSpeeds[counter] * Time.deltaTime);
            nextLayers[counter].transform.Translate(-transform.forward * layerDamping * layerSpeeds[counter] * Time.deltaTime);

            // Tests the sprite's far edge, its position plus bounds.max.x, in screen space; a
            // negative x means it has passed the left side.
            if(camera.WorldToScreenPoint(visibleLayers[counter].transform.position + new Vector3(0, 0, visibleLayers[counter].sprite.bounds.max.x)).x < 0) {
                visibleLayers[counter].transform.position = nextLayers[counter].transform.position + new Vector3(0, 0, nextLayers[counter].sprite.bounds.size.x + Random.Range(0, maxXOffset[counter]));
        
                SpriteRenderer temp = nextLayers[counter];
                if(layerSprites[counter].Length > 1) {
                    // Picks below the current index when it is in the upper half and above it
                    // otherwise, so the pick never repeats it: with 4 sprites, index 3 leads to 0,
                    // 1 or 2, and index 1 leads to 2 or 3.
                    if(currentRandomLayer[counter] >= layerSprites[counter].Length / 2) {
                        currentRandomLayer[counter] = Random.Range(0, currentRandomLayer[counter]);
                    }
                    else {
                        currentRandomLayer[counter] = Random.Range(currentRandomLayer[counter] + 1, layerSprites[counter].Length);
                    }
                    SpriteRenderer spriteRenderer = layerSprites[counter][currentRandomLayer[counter]];
                    spriteRenderer.transform.position = nextLayers[counter].transform.position + new Vector3(0, 0, nextLayers[counter].sprite.bounds.size.x + Random.Range(0, maxXOffset[counter]));
                    nextLayers[counter] = spriteRenderer;
                }
                else {
                    // A one-sprite layer just leapfrogs its original and its clone.
                    nextLayers[counter] = visibleLayers[counter];
                }
                visibleLayers[counter] = temp;
            }	
        }
	}

    void OnDestroy() {
        // Pairs with the registration in Awake.
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameOver, OnGameOver);
    }
}

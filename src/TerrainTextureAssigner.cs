/*
 * Builds the scene terrain at start from a shared TerrainData. It paints the terrain with snow
 * textures when the Winter environment is selected and with grass textures for any other value.
 */
using UnityEngine;

public class TerrainTextureAssigner : MonoBehaviour
{
    public Texture2D[] snowtextures;
    public Texture2D[] grassTextures;
    public TerrainData terraindata;
    public Terrain terrain;
    public Transform terrainPosition;

    void Start()
    {
        Debug.Log("dsadsad");
        if (_DataManager.Instance.Environment_Selected == (int)Enum_Environment_Selected.Winter)
        {
            
            SplatPrototype[] splatPrototypes = new SplatPrototype[snowtextures.Length];
            for(int i=0; i < snowtextures.Length; i++)
            {
                splatPrototypes[i] = new SplatPrototype();
                splatPrototypes[i].texture = snowtextures[i];
                // Each texture gets a 1×1 tile size, and its layer index follows the array order.
                splatPrototypes[i].tileSize = new Vector2(1, 1);
            }

            // The prototypes are written onto the assigned TerrainData itself. A new terrain
            // GameObject is then created from it and moved to terrainPosition, and the terrain
            // field is replaced by that new instance.
            terraindata.splatPrototypes = splatPrototypes;
            terrain = Terrain.CreateTerrainGameObject(terraindata).GetComponent<Terrain>();
            terrain.transform.position = terrainPosition.position;
        }
        else
        {
            SplatPrototype[] splatPrototypes = new SplatPrototype[grassTextures.Length];
            for (int i = 0; i < grassTextures.Length; i++)
            {
                splatPrototypes[i] = new SplatPrototype();
                splatPrototypes[i].texture = grassTextures[i];
                splatPrototypes[i].tileSize = new Vector2(1, 1);
            }

            terraindata.splatPrototypes = splatPrototypes;
            terrain = Terrain.CreateTerrainGameObject(terraindata).GetComponent<Terrain>();
            terrain.transform.position = terrainPosition.position;
        }
    }

}

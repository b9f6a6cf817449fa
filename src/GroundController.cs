/*
 * Builds the arena floor from settings. In mode 0 it lays out a square grid of tiles centred on
 * the origin, parented here so that turning this object by groundRotSpeed each frame turns the
 * whole grid. In mode 1 it lays out no tiles and only raises the single sideHoleGround block to
 * the origin. The Vars entries must already hold the types used in the unboxing casts, or those
 * casts throw.
 */
using UnityEngine;

public class GroundController : MonoBehaviour
{
    public GameObject tileGround;
    public GameObject sideHoleGround;
    public GameObject player;
    public int xsize;
    public int zsize;
    public float worldSize = 20;
    public int tileSize = 3;
    public float groundRotSpeed;
    public int groundMode; //0 -spread, 1 - guaranteed near player 
    // Start is called before the first frame update
    void Start()
    {
        groundRotSpeed = (float)SettingsScript.Instance.Vars["groundRotSpeed"];
        // tileSize is stored as a float in the settings, so it is unboxed as float before being
        // truncated to int.
        tileSize = (int)(float)SettingsScript.Instance.Vars["tileSize"];
        groundMode = (int)SettingsScript.Instance.Vars["groundMode"];
        worldSize = (float)SettingsScript.Instance.Vars["worldSize"];


        switch (tileSize)
        {
            case 1:
                xsize = 22;
                break;
            case 2:
                xsize = 10;
                break;
            case 3:
                xsize = 7;
                break;
            case 4:
                xsize = 5;
                break;
            case 5:
                xsize = 5;
                break;
            case 6:
                xsize = 4;
                break;
            case 7:
                xsize = 3;
                break;
            case 8:
                xsize = 3;
                break;
            case 9:
                xsize = 3;
                break;
            case 10:
                xsize = 2;
                break;
            default:
                xsize = 2;
                break;
        }

        // Tiles per side are worldSize / tileSize rounded down, plus one; worldSize 20 and
        // tileSize 3 give 7.
        xsize = (int)Mathf.Floor((worldSize/tileSize) + 1);
        zsize = xsize;





        // The block is parked 20 units below the floor unless mode 1 raises it.
        sideHoleGround.transform.position = new Vector3(0, -20, 0);


        if (groundMode == 0)//spread
        {
            // Integer half-span of the grid: 3 * 6 / 2 = 9, so tiles sit at -9, -6 and so on up to
            // 9. When tileSize * (xsize - 1) is odd, the division truncates and the grid sits half
            // a unit off centre.
            int centerTileOffsetX = tileSize * (xsize - 1) / 2;
            int centerTileOffsetZ = tileSize * (zsize - 1) / 2;


            for (int i = 0; i < xsize; i++)
            {
                for (int j = 0; j < zsize; j++)
                {
                    GameObject t = Instantiate(tileGround);
                    // Parented so the rotation in Update carries every tile.
                    t.transform.parent = transform;
                    t.transform.localScale = new Vector3(tileSize, 1, tileSize);
                    t.transform.position = new Vector3(-centerTileOffsetX + (i * tileSize), 0, -centerTileOffsetZ + (j * tileSize));

                }
            }
        }
        else if (groundMode == 1)
        {
            sideHoleGround.transform.position = new Vector3(0, 0, 0);//guaranteed block under player, worst case scenario
        }



    }

    // Update is called once per frame
    void Update()
    {
        if (groundRotSpeed != 0)
        {
            transform.Rotate(Vector3.up * groundRotSpeed * Time.deltaTime);
        }


    }
}

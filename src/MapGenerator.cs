/*
 * Builds a square map from GameData.GridSize, made of a border of walls, a scaled floor and
 * randomly rotated interior walls, and hands out random cell-centre spawn points. GenerateMap must
 * run first because it sets the MapSize the other methods read.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
	private int MapSize = 0;
	 Quaternion up = Quaternion.identity;
	Quaternion side = Quaternion.Euler(new Vector3(0, 0, 90));

	public float wallChance = 100;

	public Transform border;
	public Transform map;
	public GameObject wall;
    public GameObject FloorPrefab;
	public void  GenerateMap ()
    {
        MapSize = GameData.GridSize;
		MakeBorder();
        // Floor is centred on the grid, so an odd size like 9 puts it at 4.5.
        Instantiate(FloorPrefab, new Vector3(MapSize / 2f, MapSize / 2f, 0), Quaternion.identity).transform.localScale = new Vector3(MapSize, MapSize, 1);
        // Each interior grid point gets a wall if the roll is at most wallChance percent (100
        // means every point), and a coin flip then picks a side or up rotation.
        for (int x = 1; x < MapSize; x++)
		{
			for(int y = 1; y < MapSize; y++)
			{
				if(Random.Range(0f,100f) <= wallChance)
				{
					if(Random.Range(0f,100f) <= 50)
					{
						MakeWall(new Vector3(x, y, 0), side, map);
					}
					else
					{
						MakeWall(new Vector3(x, y, 0), up, map);
					}
				}
			}
		}
		
	}

	void MakeWall (Vector3 pos, Quaternion rot, Transform par)
	{
		float xOffset = 0.5f ;
		float yOffset = 0f;
		// Up walls shift half a cell in y and side walls shift in x, so each wall sits on the
		// midpoint of a cell edge.
		if(rot == up)
		{
			xOffset = 0;
			yOffset = 0.5f;
		}
		Instantiate(wall, new Vector3(pos.x + xOffset, pos.y + yOffset, 0), rot, par);
	}

	void Fill(Vector3 startpos, Vector3 dir, int num, Quaternion wallRotation)
	{
		for (int i = 0; i < num; i++)
		{
			Vector3 pos = startpos + (dir * i);
			MakeWall(pos, wallRotation, border);

		}
	}

	void MakeBorder ()
	{
		// With MapSize 10, walls land at x=0 and x=10 for y 0.5 to 9.5, and at y=0 and y=10 for x
		// 0.5 to 9.5.
		Fill(new Vector3(0,0,0), new Vector3(0,1,0), MapSize, up);
		Fill(new Vector3(0,MapSize,0), new Vector3(1,0,0), MapSize, side);
		Fill(new Vector3(MapSize,MapSize - 1,0), new Vector3(0,-1,0), MapSize, up);
		Fill(new Vector3(MapSize - 1,0,0), new Vector3(-1,0,0), MapSize, side);
	}
	
	public Vector3[] GetSpawnPoints (int num)
	{
		Vector3[] points = new Vector3[num];
		for (int i = 0; i < num;i++)
		{
			// The integer Random.Range excludes MapSize, so each point is the centre of a cell
			// from 0 to MapSize-1, and two points can repeat.
			points[i] = new Vector3(Random.Range(0,MapSize) + 0.5f, Random.Range(0,MapSize) + 0.5f, 0);
		}
		return points;
	}
	
}

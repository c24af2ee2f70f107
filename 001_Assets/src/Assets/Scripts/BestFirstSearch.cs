using System.Collections.Generic;

// Greedy best-first search over the battle grid (x = column A.., z = row 1..).
// Squares are entered only straight (no diagonals), as the battle moves one square along x or z.
public class BestFirstSearch {

	private int gridWidth;
	private int gridHeight;
	private bool[,] obstacles;

	public BestFirstSearch(int width, int height)
	{
		gridWidth = width;
		gridHeight = height;
		// Indexed [x, z]; every square starts free.
		obstacles = new bool[width, height];
	}

	private bool InGrid(int x, int z)
	{
		return x >= 0 && x < gridWidth && z >= 0 && z < gridHeight;
	}

	// true = the square is blocked; squares outside the grid count as blocked
	public bool CheckObstacle(int x, int z)
	{
		if(!InGrid(x, z))
			return true;
		return obstacles[x, z];
	}

	public void SetObstacle(int x, int z, bool isObstacle)
	{
		if(InGrid(x, z))
			obstacles[x, z] = isObstacle;
	}

	// Finds a way from (fromX, fromZ) to (toX, toZ) and gives back the first square to step into.
	// When there is no way (or the goal is next door) the first square is the start itself.
	public bool FindPath(int fromX, int fromZ, int toX, int toZ, ref int nextX, ref int nextZ)
	{
		nextX = fromX;
		nextZ = fromZ;
		if(!InGrid(fromX, fromZ) || !InGrid(toX, toZ))
			return false;
		if(fromX == toX && fromZ == toZ)
			return true;

		int[] stepX = {1, -1, 0, 0};
		int[] stepZ = {0, 0, 1, -1};
		// A square is marked visited when it is queued, so it is queued once and keeps its first
		// parent.
		bool[,] visited = new bool[gridWidth, gridHeight];
		int[,] cameFrom = new int[gridWidth, gridHeight];
		List<int> open = new List<int>();

		visited[fromX, fromZ] = true;
		cameFrom[fromX, fromZ] = -1;
		// Squares are packed as x * gridHeight + z. With a height of 8, (2, 3) is 19, which
		// unpacks as 19 / 8 = 2 and 19 % 8 = 3.
		open.Add(fromX * gridHeight + fromZ);
		bool found = false;

		while(open.Count > 0)
		{
			// take the open square closest to the goal
			int best = 0;
			for(int i = 1; i < open.Count; i++)
			{
				// Strict < keeps the earlier square on ties. The pick is greedy on Manhattan
				// distance, so the path found need not be the shortest.
				if(Distance(open[i], toX, toZ) < Distance(open[best], toX, toZ))
					best = i;
			}
			int current = open[best];
			open.RemoveAt(best);
			int cx = current / gridHeight;
			int cz = current % gridHeight;
			if(cx == toX && cz == toZ)
			{
				found = true;
				break;
			}
			for(int k = 0; k < 4; k++)
			{
				int nx = cx + stepX[k];
				int nz = cz + stepZ[k];
				// The goal is tested like any square here, so a blocked goal is never reached and
				// FindPath returns false.
				if(InGrid(nx, nz) && !visited[nx, nz] && !obstacles[nx, nz])
				{
					visited[nx, nz] = true;
					cameFrom[nx, nz] = current;
					open.Add(nx * gridHeight + nz);
				}
			}
		}

		if(!found)
			return false;

		// walk back from the goal to the square after the start
		int step = toX * gridHeight + toZ;
		while(cameFrom[step / gridHeight, step % gridHeight] != fromX * gridHeight + fromZ)
		{
			step = cameFrom[step / gridHeight, step % gridHeight];
		}
		if(step / gridHeight == toX && step % gridHeight == toZ)
			return true;	// goal is next door: stay put
		nextX = step / gridHeight;
		nextZ = step % gridHeight;
		return true;
	}

	private int Distance(int square, int toX, int toZ)
	{
		return System.Math.Abs(square / gridHeight - toX) + System.Math.Abs(square % gridHeight - toZ);
	}
}

using System.Collections.Generic;
using Xunit;

public class HelperTests
{
    [Fact]
    public void MazeJoinsEveryCell()
    {
        int[,] maze = MigongGenerator.Generate(8, 7);
        Assert.Equal(17, maze.GetLength(0));
        Assert.Equal(15, maze.GetLength(1));
        var seen = new HashSet<(int, int)> { (1, 1) };
        var todo = new Stack<(int, int)>(seen);
        while (todo.Count > 0)
        {
            var (x, y) = todo.Pop();
            foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
                if (maze[nx, ny] == 2 && seen.Add((nx, ny))) todo.Push((nx, ny));
        }
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 7; y++)
                Assert.Contains((2 * x + 1, 2 * y + 1), seen);
        // a tree over 56 cells: 56 cells and 55 opened walls
        Assert.Equal(56 + 55, seen.Count);
    }
}

/*
 * Builds a maze on a grid of width by height cells and returns it as a (2*width+1) by (2*height+1)
 * array indexed [x, y]. Generate fills the array with 1 and marks each cell at odd coordinates
 * with 2. accLabDFS then carves passages by randomized depth-first search, writing 2 into the wall
 * square between a cell and each unvisited neighbour it moves to, so every cell ends up joined to
 * every other by exactly one path. The sizes and the result live in static fields shared by these
 * methods, and each Generate call overwrites them.
 */
using System;

/// <summary>
/// 迷宫生成器
/// 调用方法：
/// 1.输入迷宫长宽,当输入8*7时,迷宫的总格子数是17*15;另外迷宫的长宽必须是大于1的整数。
/// 2.将一个二维数组地址赋值给Generate的返回值
/// 3.返回值数组：1正常 2通路
/// *生成算法：DFS 深度遍历法+随机生成法
/// </summary>
public class MigongGenerator
{
    /// <summary>
    /// Each Generate call allocates a new array here, so a previously returned maze keeps its
    /// contents.
    /// </summary>
    static int[,] Matrix;
    static int MAZE_WIDTH = 14;
    static int MAZE_HEIGHT = 10;

    // 迷宫生成函数
    public static int[,] Generate(int width, int height)
    {
        MAZE_WIDTH = width;
        MAZE_HEIGHT = height;

        // Example: width 3 and height 2 give a 7 by 5 array, with cells at x 1, 3, 5 and y 1, 3.
        var realWidth = 2 * MAZE_WIDTH + 1;
        var realHeight = 2 * MAZE_HEIGHT + 1;
        Matrix = new int[realWidth, realHeight];

        for (int i = 0; i < realWidth; i++)
        {
            for (int j = 0; j < realHeight; j++)
            {
                Matrix[i, j] = 1;
            }
        }

        //将迷宫内所有小格内编号填2以作为DFS（Prime）算法中的顶点编号
        for (int i = 0; i < MAZE_WIDTH; i++)
        {
            for (int j = 0; j < MAZE_HEIGHT; j++)
            {
                Matrix[2 * i + 1, 2 * j + 1] = 2;
            }
        }

        //生成迷宫
        accLabDFS();

        return Matrix;
    }

    //无向图的prime
    static void accLabPrime()
    {
        int MAXN = MAZE_WIDTH * MAZE_HEIGHT;

        int[] LabG = new int[MAXN];
        int[] LabD = new int[MAXN];

        int[] LabDx = { -1, 1, 0, 0 };
        int[] LabDy = { 0, 0, 1, -1 };
        int[] LabDPos = { -1, 1, MAZE_WIDTH, -MAZE_WIDTH };

        int u;//临时变量
        int TempNumber = 0;

        for (int i = 0; i < MAXN; i++)
        {
            LabG[i] = 0;
            LabD[i] = 0;
        }
        LabG[0] = UnityEngine.Random.Range(0, MAXN);

        u = LabG[0];//保存当前查找过的结点
        LabD[u] = 1;//将查找过的结点位置标为1

        while (TempNumber < MAXN)
        {
            int pX = u % MAZE_WIDTH, pY = u / MAZE_WIDTH;//保存x,y,方便后面计算
            int dir = -1;//标志是上下左右的哪一个

            int time = 0;
            while (++time < 5)
            {
                int t = UnityEngine.Random.Range(0, 4);

                int r = u + LabDPos[t];
                int nx = pX + LabDx[t], ny = pY + LabDy[t];

                if (ny > -1 && nx > -1 && nx < MAZE_WIDTH && ny < MAZE_HEIGHT && r >= 0 && r < MAXN && LabD[r] != 1)
                {
                    LabD[r] = 1;//标记为已找到
                    LabG[++TempNumber] = r;
                    u = r;
                    dir = t;
                    Matrix[2 * pX + 1 + LabDx[t], 2 * pY + 1 + LabDy[t]] = 2;

                    break;
                }
                else if (TempNumber == MAXN - 1)//迷宫查找结束
                {
                    return;
                }
            }

            if (dir < 0)
            {
                u = LabG[UnityEngine.Random.Range(0, TempNumber + 1)];
            }
        }
    }

    //DFS算法
    static void accLabDFS()
    {
        // Cells are numbered v = y * MAZE_WIDTH + x. The first DFS from cell 0 reaches every cell
        // because the cell grid is connected, so the later loop iterations find every cell already
        // marked.
        int MAXN = MAZE_WIDTH * MAZE_HEIGHT;
        int[] LabG = new int[MAXN];

        for (int i = 0; i < MAXN; i++)
        {
            LabG[i] = 0;
        }
        //开始深搜
        for (int i = 0; i < MAXN; i++)
        {
            if (LabG[i] != 1)
            {
                DFS(LabG, i);
            }
        }
    }

    static void DFS(int[] LabG, int v)
    {
        LabG[v] = 1;//标记该节点已访问
        int[] next = { v + MAZE_WIDTH, v - MAZE_WIDTH, v - 1, v + 1 };//存储上一级节点的四个方位的编号，以便于随机访问
        // Direction t selects next[t] together with the wall offset (LabDx[t], LabDy[t]): t 0 is
        // y+1, 1 is y-1, 2 is x-1 and 3 is x+1.
        int[] LabDx = { 0, 0, -1, 1 };
        int[] LabDy = { 1, -1, 0, 0 };
        int[] vis = { -1, -1, -1, -1 };//存储上一级访问状态
        int cnt = 0;
        // Directions are tried in random order; a draw that repeats a tried direction is skipped,
        // and cnt ends the loop once all four have been tried.
        while (cnt < 4)
        {
            int t = UnityEngine.Random.Range(0, 4);//随机访问上一级节点的四个方位

            if (vis[t] != 1)//访问上一级节点的四个方位中未访问过的剩余三个方位或更少方位
            {
                vis[t] = 1;//标记该方位已访问
                ++cnt;
                int w = next[t];//方位
                if (w <= LabG.Length - 1 && w >= 0)
                {
                    int x = v % MAZE_WIDTH, y = v / MAZE_WIDTH;//保存节点坐标
                    // Rejects moves off an edge. The index check alone is not enough: with width
                    // 3, cell 2 at (2,0) plus 1 gives cell 3, which is (0,1) on the next row.
                    if (!(t == 0 && y == MAZE_HEIGHT - 1) && !(t == 1 && y == 0) && !(t == 2 && x == 0) && !(t == 3 && x == MAZE_WIDTH - 1))
                    {
                        if (LabG[w] != 1)//没有访问过
                        {
                            // Opens the wall square halfway between the two cells; for example,
                            // moving right from cell (1,0) writes Matrix[4,1].
                            Matrix[2 * x + 1 + LabDx[t], 2 * y + 1 + LabDy[t]] = 2;

                            // Recursion depth can reach width*height along a single long corridor.
                            DFS(LabG, w);//继续访问
                        }
                    }
                }
            }
        }
    }
}

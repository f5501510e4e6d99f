/*
 * Finds paths on the editor grid, whose items are stored row by row so that (x, y) sits at index y
 * * TowerWidth + x. FindingPath wraps every item in a fresh NodeItem and runs A* over the four
 * orthogonal neighbours, then rebuilds the route from parent links. GenerateAllRoads puts the
 * start item and that route first, then floods outward from the start through walkable items,
 * appending each one it reaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MagicTowerEditorUtils
{
	/// <summary>
	/// Per-search wrapper that holds the A* costs and parent link; position and walkability are
	/// read from the wrapped item.
	/// </summary>
	public class NodeItem
	{
		public int x { get { return item.x; } }
		public int y { get { return item.y; } }

		public int fCost { get { return gCost + hCost; } }

		/// <summary>
		/// gCost is the cost from the source so far and hCost the estimate to the destination; both
		/// start at 0, which gives the source its starting cost.
		/// </summary>
		public int gCost;
		public int hCost;

		public bool canWalk {  get { return item.canMoveTo; } }

		public NodeItem parent;

		public MagicTowerEditorItem item;

		public NodeItem(MagicTowerEditorItem item)
		{
			this.item = item;
		}
	}

    private delegate void Iter(Iter self, MagicTowerEditorItem arg);

    public static List<MagicTowerEditorItem> FindingPath(List<MagicTowerEditorItem> allItems, int srcX, int srcY, int dstX, int dstY)
    {
    	// New wrappers are made on every call, so costs and parents from an earlier search never
    	// carry over.
    	var allNodes = new List<NodeItem>();
		foreach(var item in allItems)
		{
			allNodes.Add(new NodeItem(item));
		}
		return FindingPath(allNodes, srcX, srcY, dstX, dstY);
    }

    /// <summary>
    /// A* with an open list and a closed set; it returns the route from source to destination, or
    /// an empty list once the open list runs out. The source itself is never checked for
    /// walkability.
    /// </summary>
    private static List<MagicTowerEditorItem> FindingPath(List<NodeItem> allNodes, int srcX, int srcY, int dstX, int dstY)
    {
		var srcNode = GetNodeItem(allNodes, srcX, srcY);
		var dstNode = GetNodeItem(allNodes, dstX, dstY);

		var openSet = new List<NodeItem>();
			
		var closeSet = new HashSet<NodeItem>();

		openSet.Add(srcNode);
			
		while(openSet.Count > 0)
		{
			// get node who has the minimal f and h
			var curNode = openSet[0];
			// Switches to a node when its fCost is lower than the current pick's, or equal with a
			// strictly lower hCost.
			for(int i = 0, imax = openSet.Count; i < imax; ++i)
			{
				if(openSet[i].fCost <= curNode.fCost)
				{
					if(openSet[i].fCost < curNode.fCost || openSet[i].hCost < curNode.hCost)
					{	
						curNode = openSet[i];
					}
				}
			}

			openSet.Remove(curNode);
			closeSet.Add(curNode);

			// The destination can only be reached if it is walkable, since only walkable
			// neighbours ever enter the open list.
			if(curNode == dstNode)
			{
				return generatePath(srcNode, dstNode);
			}

			var connects = new List<NodeItem>();
			if(curNode.x - 1 >= 0)
			{
				connects.Add(GetNodeItem(allNodes, curNode.x - 1, curNode.y));
			}
			if(curNode.x + 1 < MagicTowerUtils.TowerWidth)
			{
				connects.Add(GetNodeItem(allNodes, curNode.x + 1, curNode.y));
			}
			if(curNode.y - 1 >= 0)
			{
				connects.Add(GetNodeItem(allNodes, curNode.x, curNode.y - 1));
			}
			if(curNode.y + 1 < MagicTowerUtils.TowerHeight)
			{
				connects.Add(GetNodeItem(allNodes, curNode.x, curNode.y + 1));
			}

			foreach(var neighbour in connects)
			{
				var newCostToNeighbour = curNode.gCost + getDistanceNodes(curNode, neighbour);
				if(neighbour.canWalk && !closeSet.Contains(neighbour))
				{
					// A neighbour gets new costs and a new parent when first seen or when this
					// route is cheaper; each step between adjacent cells costs 10.
					if(newCostToNeighbour < neighbour.gCost || !openSet.Contains(neighbour))
					{
						neighbour.gCost = newCostToNeighbour;
						neighbour.hCost = getDistanceNodes(neighbour, dstNode);
						neighbour.parent = curNode;

						if(!openSet.Contains(neighbour))
						{
							openSet.Add(neighbour);
						}
					}
				}
			}
		}

		return generatePath(srcNode, null);
    }


    /// <summary>
    /// Octile distance: 14 per diagonal step and 10 per straight step. Example: a at (0,0) and b at
    /// (3,1) give dx 3 and dy 1, so the result is 14*1 + 10*2 = 34.
    /// </summary>
    static int getDistanceNodes(NodeItem a, NodeItem b)
    {
    	var dx = Math.Abs(a.x - b.x);
		var dy = Math.Abs(a.y - b.y);

		if(dx > dy)
		{
			return 14 * dy + 10 * (dx - dy);
		}

		return 14 * dx + 10 * (dy - dx);
    }


    /// <summary>
    /// No bounds check; callers keep x and y inside TowerWidth and TowerHeight.
    /// </summary>
    static NodeItem GetNodeItem(List<NodeItem> allNodes, int x, int y)
    {
        return allNodes[y * MagicTowerUtils.TowerWidth + x];
    }

    static MagicTowerEditorItem GetItem(List<MagicTowerEditorItem> allNodes, int x, int y)
    {
        return allNodes[y * MagicTowerUtils.TowerWidth + x];
    }

    /// <summary>
    /// Follows parent links back from the end, excluding the start, then reverses. Example: start
    /// (0,0) and end (2,0) via (1,0) give [(1,0), (2,0)]; a null end, or an end equal to the start,
    /// gives an empty list.
    /// </summary>
    static List<MagicTowerEditorItem> generatePath(NodeItem startNode, NodeItem endNode)
    {
    	var ret = new List<MagicTowerEditorItem>();
    	if(endNode != null)
    	{
    		for(var node = endNode; node != startNode; node = node.parent)
    		{
    			ret.Add(node.item);
    		}
    		ret.Reverse();
    	}
    	return ret;
    }



    public static List<MagicTowerEditorItem> GenerateAllRoads(List<MagicTowerEditorItem> allItems, int srcX, int srcY, int dstX, int dstY)
    {
    	var path = FindingPath(allItems, srcX, srcY, dstX, dstY);

    	var ret = new List<MagicTowerEditorItem>();

    	var startItem = GetItem(allItems, srcX, srcY);
    	ret.Add(startItem);
    	ret.AddRange(path);

    	var openSet = new List<MagicTowerEditorItem>();
        var closeSet = new HashSet<MagicTowerEditorItem>();

        openSet.Add(startItem);

        // Iter receives itself so this lambda can recurse. Each call closes the item, collects its
        // in-grid neighbours and recurses into every walkable one not yet seen, so the single call
        // from the start empties openSet.
        var iter = new Iter((self, curNode) => {
            // The Contains check keeps the start and path items, already in ret, from being added
            // twice.
            if (!ret.Contains(curNode))
            {
                ret.Add(curNode);
            }

            openSet.Remove(curNode);
            closeSet.Add(curNode);

            var connects = new List<MagicTowerEditorItem>();
			if(curNode.x - 1 >= 0)
			{
				connects.Add(GetItem(allItems, curNode.x - 1, curNode.y));
			}
			if(curNode.x + 1 < MagicTowerUtils.TowerWidth)
			{
				connects.Add(GetItem(allItems, curNode.x + 1, curNode.y));
			}
			if(curNode.y - 1 >= 0)
			{
				connects.Add(GetItem(allItems, curNode.x, curNode.y - 1));
			}
			if(curNode.y + 1 < MagicTowerUtils.TowerHeight)
			{
				connects.Add(GetItem(allItems, curNode.x, curNode.y + 1));
			}

			foreach (var conn in connects)
			{
                if (conn.canMoveTo && !closeSet.Contains(conn) && !openSet.Contains(conn))
                {
                    openSet.Add(conn);

                    self(self, conn);
                }
			}
        });

        while (openSet.Count > 0)
        {
            var curNode = openSet[0];
            iter(iter, curNode);
        }

        return ret;
    }


}

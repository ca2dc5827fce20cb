/*
 * Keeps one occupancy grid per team for a battlefield and finds a unit's next move by
 * breadth-first search. InitMap sizes the grid and frees every cell through Reset. SetBar marks
 * cells as units stand on them or leave them, and GetBar reads them, counting anything off the
 * grid as occupied. FindNextStep searches in four directions and skips cells occupied in this grid
 * or in the other team's grid passed in. It then walks the parent links back from the target and
 * returns only the first step.
 */
using System.Collections.Generic;

/// <summary>
/// 战斗用的管理类
/// </summary>
public static class MyManager
{
    /// <summary>
    /// 寻路管理: 战场格子图 (宽 x 高), 每格记一个阻挡值: 1 为空, 0 为有人站着.
    /// 一个队伍一张图, 单位站上格子时占住, 离开时放开; 寻路时两队的图一起看.
    /// </summary>
    public class FindPathManager
    {
        /// <summary>
        /// Cells are only ever compared against BAR_NULL, so any stored value other than 1 blocks
        /// the search.
        /// </summary>
        public const int BAR_NULL = 1;      //空格
        public const int BAR_BLOCK = 0;     //有人

        /// <summary>
        /// Indexed [x, y] with x below nWidth and y below nHeight. It is null until InitMap runs,
        /// but both sizes are 0 then, so every cell counts as off the map: GetBar returns BAR_BLOCK
        /// and FindNextStep returns false.
        /// </summary>
        private int[,] nBarMap;
        private int nWidth = 0;
        private int nHeight = 0;

        public void InitMap(int _width, int _height)
        {
            nWidth = _width;
            nHeight = _height;
            nBarMap = new int[_width, _height];
            Reset();
        }

        /// <summary>
        /// 全部格子放空
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < nWidth; i++)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    nBarMap[i, j] = BAR_NULL;
                }
            }
        }

        public bool IsInMap(int _x, int _y)
        {
            return _x >= 0 && _x < nWidth && _y >= 0 && _y < nHeight;
        }

        /// <summary>
        /// 格子的阻挡值, 图外的算有人
        /// </summary>
        public int GetBar(int _x, int _y)
        {
            if (!IsInMap(_x, _y))
            {
                return BAR_BLOCK;
            }
            return nBarMap[_x, _y];
        }

        public void SetBar(int _x, int _y, int _value)
        {
            if (IsInMap(_x, _y))
            {
                nBarMap[_x, _y] = _value;
            }
        }

        /// <summary>
        /// 从 (_sx,_sy) 走到 (_ex,_ey) 的下一格 (广度优先, 四方向, 避开本图和 _other 图上有人的格子, 终点本身可以有人).
        /// 找不到路时返回 false.
        /// </summary>
        public bool FindNextStep(int _sx, int _sy, int _ex, int _ey, FindPathManager _other, out int _nx, out int _ny)
        {
            _nx = _sx;
            _ny = _sy;
            // On every failure the out values stay at the start position.
            if (!IsInMap(_sx, _sy) || !IsInMap(_ex, _ey))
            {
                return false;
            }
            // When the unit is already on the target, the call succeeds and the start position is
            // the next step.
            if (_sx == _ex && _sy == _ey)
            {
                return true;
            }
            // Per-search parent table. -1 means not reached yet; any other value is the packed
            // index of the cell it was reached from. Cells are packed as x * nHeight + y; with
            // nHeight 5, cell (2,3) becomes 13 and decodes back as 13 / 5 = 2, 13 % 5 = 3.
            int[,] tFrom = new int[nWidth, nHeight];
            for (int i = 0; i < nWidth; i++)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    tFrom[i, j] = -1;
                }
            }
            // Neighbours are tried in the order up, down, left, right, and this order decides
            // which of several equally short paths is taken.
            int[] tDx = { 0, 0, -1, 1 };
            int[] tDy = { 1, -1, 0, 0 };
            Queue<int> tQueue = new Queue<int>();
            // The start is its own parent, so it is never entered again. The start cell's own
            // occupancy is not checked.
            tFrom[_sx, _sy] = _sx * nHeight + _sy;
            tQueue.Enqueue(_sx * nHeight + _sy);
            bool tFound = false;
            while (tQueue.Count > 0 && !tFound)
            {
                int tCur = tQueue.Dequeue();
                int tCx = tCur / nHeight;
                int tCy = tCur % nHeight;
                for (int d = 0; d < 4; d++)
                {
                    int tX = tCx + tDx[d];
                    int tY = tCy + tDy[d];
                    if (!IsInMap(tX, tY) || tFrom[tX, tY] != -1)
                    {
                        continue;
                    }
                    // The target is accepted even when occupied, so a unit can path toward a cell
                    // where another unit stands. Every other cell must be free in both grids, and
                    // the other grid applies its own bounds.
                    bool tIsEnd = (tX == _ex && tY == _ey);
                    if (!tIsEnd && (GetBar(tX, tY) != BAR_NULL || (_other != null && _other.GetBar(tX, tY) != BAR_NULL)))
                    {
                        continue;
                    }
                    tFrom[tX, tY] = tCur;
                    // The search stops as soon as the target is reached, so the target is never
                    // queued.
                    if (tIsEnd)
                    {
                        tFound = true;
                        break;
                    }
                    tQueue.Enqueue(tX * nHeight + tY);
                }
            }
            if (!tFound)
            {
                return false;
            }
            //从终点倒推到起点的下一格
            int tStep = _ex * nHeight + _ey;
            int tStart = _sx * nHeight + _sy;
            // Follows parents back from the target until the parent is the start; that cell is the
            // first step. If the target is next to the start, the loop never runs and the target
            // itself is returned: start (0,0) and target (0,1) give (0,1).
            while (tFrom[tStep / nHeight, tStep % nHeight] != tStart)
            {
                tStep = tFrom[tStep / nHeight, tStep % nHeight];
            }
            _nx = tStep / nHeight;
            _ny = tStep % nHeight;
            return true;
        }
    }
}

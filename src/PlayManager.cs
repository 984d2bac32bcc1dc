/*
 * Holds the board state of a light-reflection puzzle and works out where light travels across it.
 * Reflectors, star cells and halos are kept in dictionaries keyed by grid position, and star keys
 * are computed as x + y * 9. AddStar links each star to its neighbouring reflectors, so reflectors
 * must be added first and halos after stars. BuildMap generates a random incoming source and a
 * chain of bouncing rays and draws them. RefreshLights retraces light from the source through the
 * current reflector types, marks the halos it crosses, and reports a pass through MainUI when
 * every halo is lit; both tracers share the lights list and the lineCount budget that stops their
 * mutual recursion.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// 参与游戏运行中，与游戏运行业务紧密相关的数据
class PlayManager : Singleton<PlayManager>
{
    // 当前使用的内容
    // 入射光源
    private LightLine point;
    public LightLine Point
    {
        set { point = value; }
        get { return point; }
    }
    // 用于随机光线长度
    private System.Random ra = new System.Random();

    // 反射器列表
    Dictionary<int, Reflect> rects = new Dictionary<int, Reflect>();
    // 增加反射器
    public void AddRect(int key, Reflect rect)
    {
        // A reflector already stored under the key is replaced rather than making Dictionary.Add
        // throw.
        if (rects.ContainsKey(key))
        {
            rects[key] = rect;
        }
        else
        {
            rects.Add(key, rect);
        }
    }

    // 清空反射器
    public void ClearRect()
    {
        rects.Clear();
    }

    // 刷新反射器列表
    public bool UpdateRect(int key, int type)
    {
        // Returns false and changes nothing when no reflector has that key. The new type takes
        // effect on the next RefreshLights.
        if (rects.ContainsKey(key))
        {
            rects[key].Type = type;
            return true;
        }
        return false;
    }

    // 取得反射器
    public Reflect GetRect(int key)
    {
        // A missing key yields null rather than an exception.
        if (rects.ContainsKey(key))
        {
            return rects[key];
        }
        return null;
    }

    // 光线列表
    List<LightLine> lights = new List<LightLine>();
    // 刷新光线
    public void RefreshLights()
    {
        // Allows 21 trace steps: each toAngle call goes on while lineCount is 0 or more and then
        // decrements it, so calls at 20 down to 0 run and the next one returns.
        lineCount = 20;
        // 清空之前绘制的光线
        this.lights.Clear();
        // The keys are copied out first so the dictionary is not enumerated while its values are
        // being written.
        int[] keys = halos.Keys.ToArray();
        for (int i = 0; i < halos.Count; i++)
        {
            // Every halo starts unlit (0); the trace sets each one it crosses to 1.
            halos[keys[i]] = 0;
        }
        MainUI.Instance.ClearDraw();
        LightLine.lid = 1;
        point.Lenth = 0;
        this.lights.Add(point);

        // Angles 1 to 4 step diagonally as (+x, -y), (-x, -y), (-x, +y) and (+x, +y). Any other
        // angle traces nothing, and only the source is drawn.
        switch (point.Angle)
        {
            case 1:
                toAngle1();
                break;
            case 2:
                toAngle2();
                break;
            case 3:
                toAngle3();
                break;
            case 4:
                toAngle4();
                break;
        }

        foreach (LightLine l in lights)
        {
            MainUI.Instance.DrawLine(l.Id, l.X, l.Y, l.Lenth, l.Angle);
        }

        // Any halo still at 0 ends the method without a pass. With no halos at all the loop finds
        // nothing and the round counts as passed. result is set true only here, so it stays true
        // until ClearResult.
        foreach (KeyValuePair<int, int> v in halos)
        {
            if (v.Value == 0)
            {
                return;
            }
        }
        result = true;
        MainUI.Instance.StepPass();
    }

    /// <summary>
    /// Traces the newest ray in direction 1 (+x, -y) starting from the cell after its start, adding
    /// 1 to its length for each star cell crossed and lighting halos on the way. The walk stops at
    /// the first cell with no star or outside 9 columns by 13 rows. A type-1 star whose R1 has a
    /// non-zero type, or a type-2 star whose R2 does, ends this ray, and types 1 and 2 also start a
    /// new ray there in direction 4 or 2 and trace it recursively.
    /// </summary>
    private void toAngle1()
    {
        if (lineCount < 0)
        {
            return;
        }
        lineCount--;

        if (lights.Count == 0)
        {
            return;
        }
        int lisX, lisY;

        LightLine ls = lights[lights.Count - 1];
        lisX = ls.X;
        lisY = ls.Y;
        int key = 0;
        lisX++;
        lisY--;
        // Cells are numbered x + y * 9, so cell (3, 5) has key 48.
        key = lisX + lisY * 9;
        while (stars.ContainsKey(key) && lisX < 9 && lisY >= 0)
        {
            ls.Lenth++;
            if (stars[key] != null)
            {
                if (halos.ContainsKey(key))
                {
                    halos[key] = 1;
                    MainUI.Instance.DrawHalo(key);
                }
                Star s = stars[key];
                if (s.Type == 1)
                {
                    if (s.R1 != null)
                    {
                        if (s.R1.Type != 0)
                        {
                            if (s.R1.Type == 1 || s.R1.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 4;
                                lights.Add(light);
                                toAngle4();
                            }
                            // Returning here skips the length-20 assignment below, so a ray ending
                            // on a reflector keeps its counted length. Non-zero types other than 1
                            // and 2 stop the ray without starting a new one.
                            return;
                        }
                    }
                }
                else if (s.Type == 2)
                {
                    if (s.R2 != null)
                    {
                        if (s.R2.Type != 0)
                        {
                            if (s.R2.Type == 1 || s.R2.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 2;
                                lights.Add(light);
                                toAngle2();
                            }
                            return;
                        }
                    }
                }
            }
            lisX++;
            lisY--;
            key = lisX + lisY * 9;
        }
        // Reached only when the ray leaves the star cells without hitting a reflector. Such a ray
        // gets the fixed length 20, replacing the count built up above.
        ls.Lenth = 20;
    }

    /// <summary>
    /// Same walk as toAngle1 but in direction 2 (-x, -y), stopping when x or y drops below 0.
    /// Type-1 stars check R1 and turn to direction 3; type-2 stars check R1 and turn to direction
    /// 1.
    /// </summary>
    private void toAngle2()
    {
        if (lineCount < 0)
        {
            return;
        }
        lineCount--;

        if (lights.Count == 0)
        {
            return;
        }
        int lisX, lisY;

        LightLine ls = lights[lights.Count - 1];
        lisX = ls.X;
        lisY = ls.Y;
        int key = 0;
        lisX--;
        lisY--;
        key = lisX + lisY * 9;
        while (stars.ContainsKey(key) && lisX >= 0 && lisY >= 0)
        {
            ls.Lenth++;
            if (stars[key] != null)
            {
                if (halos.ContainsKey(key))
                {
                    halos[key] = 1;
                    MainUI.Instance.DrawHalo(key);
                }
                Star s = stars[key];
                if (s.Type == 1)
                {
                    if (s.R1 != null)
                    {
                        if (s.R1.Type != 0)
                        {
                            if (s.R1.Type == 1 || s.R1.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 3;
                                lights.Add(light);
                                toAngle3();
                            }
                            return;
                        }
                    }
                }
                else if (s.Type == 2)
                {
                    if (s.R1 != null)
                    {
                        if (s.R1.Type != 0)
                        {
                            if (s.R1.Type == 1 || s.R1.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 1;
                                lights.Add(light);
                                toAngle1();
                            }
                            return;
                        }
                    }
                }
            }
            lisX--;
            lisY--;
            key = lisX + lisY * 9;
        }
        ls.Lenth = 20;
    }

    /// <summary>
    /// Same walk in direction 3 (-x, +y), bounded by x &gt;= 0 and y &lt; 13. Type-1 stars check R2
    /// and turn to direction 2; type-2 stars check R1 and turn to direction 4.
    /// </summary>
    private void toAngle3()
    {
        if (lineCount < 0)
        {
            return;
        }
        lineCount--;

        if (lights.Count == 0)
        {
            return;
        }
        int lisX, lisY;

        LightLine ls = lights[lights.Count - 1];
        lisX = ls.X;
        lisY = ls.Y;
        int key = 0;
        lisX--;
        lisY++;
        key = lisX + lisY * 9;
        while (stars.ContainsKey(key) && lisX >= 0 && lisY < 13)
        {
            ls.Lenth++;

            if (stars[key] != null)
            {
                if (halos.ContainsKey(key))
                {
                    halos[key] = 1;
                    MainUI.Instance.DrawHalo(key);
                }
                Star s = stars[key];
                if (s.Type == 1)
                {
                    if (s.R2 != null)
                    {
                        if (s.R2.Type != 0)
                        {
                            if (s.R2.Type == 1 || s.R2.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 2;
                                lights.Add(light);
                                toAngle2();
                            }
                            return;
                        }
                    }
                }
                else if (s.Type == 2)
                {
                    if (s.R1 != null)
                    {
                        if (s.R1.Type != 0)
                        {
                            if (s.R1.Type == 1 || s.R1.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 4;
                                lights.Add(light);
                                toAngle4();
                            }
                            return;
                        }
                    }
                }
            }
            lisX--;
            lisY++;
            key = lisX + lisY * 9;
        }
        ls.Lenth = 20;
    }

    /// <summary>
    /// Same walk in direction 4 (+x, +y), bounded by x &lt; 9 and y &lt; 13. Type-1 stars check R2
    /// and turn to direction 1; type-2 stars check R2 and turn to direction 3.
    /// </summary>
    private void toAngle4()
    {
        if (lineCount < 0)
        {
            return;
        }
        lineCount--;

        if (lights.Count == 0)
        {
            return;
        }
        int lisX, lisY;

        LightLine ls = lights[lights.Count - 1];
        lisX = ls.X;
        lisY = ls.Y;
        int key = 0;
        lisX++;
        lisY++;
        key = lisX + lisY * 9;
        while (stars.ContainsKey(key) && lisX < 9 && lisY < 13)
        {
            ls.Lenth++;
            if (stars[key] != null)
            {
                if (halos.ContainsKey(key))
                {
                    halos[key] = 1;
                    MainUI.Instance.DrawHalo(key);
                }
                Star s = stars[key];
                if (s.Type == 1)
                {
                    if (s.R2 != null)
                    {
                        if (s.R2.Type != 0)
                        {
                            if (s.R2.Type == 1 || s.R2.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 1;
                                lights.Add(light);
                                toAngle1();
                            }
                            return;
                        }
                    }
                }
                else if (s.Type == 2)
                {
                    if (s.R2 != null)
                    {
                        if (s.R2.Type != 0)
                        {
                            if (s.R2.Type == 1 || s.R2.Type == 2)
                            {
                                LightLine light = new LightLine();
                                light.X = lisX;
                                light.Y = lisY;
                                light.Angle = 3;
                                lights.Add(light);
                                toAngle3();
                            }
                            return;
                        }
                    }
                }
            }
            lisX++;
            lisY++;
            key = lisX + lisY * 9;
        }
        ls.Lenth = 20;
    }

    public void AddLight(LightLine l)
    {
        // Appends without drawing; drawing happens in BuildMap and RefreshLights.
        lights.Add(l);
    }

    // 清空光线列表
    public void ClearLight()
    {
        lights.Clear();
    }

    // 星点列表
    Dictionary<int, Star> stars = new Dictionary<int, Star>();
    // 增加星点并关联相邻反射器
    public void AddStar(int i, int j)
    {
        // Maps a star cell (i, j) to its neighbouring reflectors, which are numbered row * 4 +
        // column with four per row. Even j gives a type-1 star whose reflectors sit in one column,
        // one row apart. Odd j gives a type-2 star whose reflectors sit in one row, one column
        // apart, and a neighbour that falls outside that row or column stays -1.
        int left = -1, right = -1;
        int type = 0;
        if (j % 2 == 0)
        {
            int mi = i / 2;
            int lj = (j / 2) - 1;
            int rj = j / 2;

            if (lj >= 0)
            {
                left = lj * 4 + mi;
            }
            // Example: i = 3, j = 4 gives mi = 1, left = 5 and right = 9, both in column 1. With i
            // = 8, mi is 4, so left = 8 and right = 12 both fail the % 4 check and the star gets
            // no reflectors.
            right = rj * 4 + mi;

            if (left % 4 != mi)
            {
                left = -1;
            }
            if (right % 4 != mi)
            {
                right = -1;
            }

            type = 1;
        }
        else
        {
            int li = (i / 2) - 1;
            int ri = i / 2;
            int mj = j / 2;

            if (li >= 0)
            {
                left = mj * 4 + li;
            }
            // Example: i = 8, j = 3 gives mj = 1, left = 7 and right = 8. Since 8 / 4 is 2, not 1,
            // right becomes -1.
            right = mj * 4 + ri;

            if (left / 4 != mj)
            {
                left = -1;
            }
            if (right / 4 != mj)
            {
                right = -1;
            }

            type = 2;
        }

        int key = i + j * 9;
        Star s = new Star(key, type);
        // Dictionary.Add throws on a key already present, so each cell can be added only once
        // until ClearStar.
        stars.Add(key, s);
        // Links run both ways: a type-1 star fills slot S3 of its first reflector and S1 of its
        // second, and a type-2 star fills S2 and S4. Reflectors added after this call are not
        // linked.
        if (type == 1)
        {
            if (rects.ContainsKey(left))
            {
                s.R1 = rects[left];
                rects[left].S3 = s;
            }
            if (rects.ContainsKey(right))
            {
                s.R2 = rects[right];
                rects[right].S1 = s;
            }
        }
        else if (type == 2)
        {
            if (rects.ContainsKey(left))
            {
                s.R1 = rects[left];
                rects[left].S2 = s;
            }
            if (rects.ContainsKey(right))
            {
                s.R2 = rects[right];
                rects[right].S4 = s;
            }
        }
    }

    // 清空星点列表
    public void ClearStar()
    {
        stars.Clear();
    }

    // 光环列表
    Dictionary<int, int> halos = new Dictionary<int, int>();
    // 增加光环
    public void AddHalo(int key)
    {
        // A halo can only sit on an existing star cell, and a call for any other key is ignored.
        // Adding the same key twice throws from Dictionary.Add.
        if (!stars.ContainsKey(key))
        {
            return;
        }

        halos.Add(key, 0);
    }

    // 清空光环列表
    public void ClearHalo()
    {
        halos.Clear();
    }

    private bool result;
    public bool Result
    {
        get { return result; }
    }
    public void ClearResult()
    {
        result = false;
    }

    /// <summary>
    /// Eight possible source positions as (y, x) pairs, read by BuildLightSource; each two
    /// consecutive pairs share a direction.
    /// </summary>
    int[,] prun = { { 11, 0 }, { 12, 1 }, { 11, 8 }, { 12, 7 }, { 0, 7 }, { 1, 8 }, { 0, 1 }, { 1, 0 } };
    /// <summary>
    /// Overwritten before use: 15 for generation and 20 for retracing.
    /// </summary>
    int lineCount = 100;
    /// <summary>
    /// Limits the generators use to decide how far a ray may grow.
    /// </summary>
    int minX = 2;
    int minY = 2;
    int maxX = 7;
    int maxY = 11;
    // 生成地图
    public void BuildMap()
    {
        // Order matters: BuildLines starts from the point that BuildLightSource creates, and the
        // screen is cleared only after the whole chain exists.
        BuildLightSource();
        BuildLines();
        MainUI.Instance.ClearDraw();
        foreach (LightLine l in lights)
        {
            MainUI.Instance.DrawLine(l.Id, l.X, l.Y, l.Lenth, l.Angle);
        }
    }

    // 生成入射光源
    public void BuildLightSource()
    {
        lineCount = 15;
        LightLine.lid = 0;
        point = new LightLine();
        
        // Random.Range(0, 8) yields 0 to 7, and index / 2 + 1 gives direction 1 for 0 and 1,
        // direction 2 for 2 and 3, and so on. Example: index 0 places the source at x = 0, y = 11
        // facing direction 1, which is (+x, -y).
        int index = UnityEngine.Random.Range(0, 8);
        Debug.LogError("sun index=" + index);
        point.Y = prun[index, 0];
        point.X = prun[index, 1];
        point.Angle = index / 2 + 1;
        point.Lenth = 0;
    }

    // 生成光线
    public void BuildLines()
    {
        // Only point is pushed here, with its length raised from 0 to 2. lights is not cleared, so
        // earlier rays stay ahead of it unless ClearLight was called.
        LightLine ll = point;
        int tempI = 0;
        int tempJ = 0;
        switch (point.Angle)
        {
            case 1:
                tempI = 1;
                tempJ = -1;
                point.Lenth += 2;
                lights.Add(point);
                buildAngle1();
                break;
            case 2:
                tempI = -1;
                tempJ = -1;
                point.Lenth += 2;
                lights.Add(point);
                buildAngle2();
                break;
            case 3:
                tempI = -1;
                tempJ = 1;
                point.Lenth += 2;
                lights.Add(point);
                buildAngle3();
                break;
            case 4:
                tempI = 1;
                tempJ = 1;
                point.Lenth += 2;
                lights.Add(point);
                buildAngle4();
                break;
        }

        // The last ray in the chain, whichever generator stopped, is stretched to length 20.
        LightLine e = lights[lights.Count - 1];
        e.Lenth = 20;
    }

    // 沿方向1生成光线
    private void buildAngle1()
    {
        // Post-decrement lets the call run while lineCount is 0 or more, so starting from 15 at
        // most 16 generator steps run.
        if (lineCount-- < 0)
        {
            return;
        }
        // 生成长度，计算出最大长度，然后在1个长度和最大长度间生成一个随机数
        // 计算最大长度
        int maxLenth = 0;
        // The room left is the smaller of the distance from the last ray's X1 to maxX and from its
        // Y1 to minY. Example: X1 = 3 and Y1 = 6 give min(4, 4) = 4.
        LightLine temlL = lights[lights.Count - 1];
        // 水平条件
        maxLenth = maxX - temlL.X1;
        if (maxLenth > (temlL.Y1 - minY))
        {
            maxLenth = temlL.Y1 - minY;
        }
        if (maxLenth < 1)
        {
            return;
        }
        int lenth = 0;
        if (maxLenth <= 1)
        {
            lenth = 1;
        }
        else
        {
            // Random.Next leaves out its upper bound, so room of 4 gives a growth of 1 to 3 and
            // room of 2 always gives 1. The branch above handles room of exactly 1.
            lenth = ra.Next(1, maxLenth);
        }
        temlL.Lenth += lenth;
        // 判读目标位置是否为光源
        int key = temlL.X1 + temlL.Y1 * 9;
        // Generation ends when the ray's X1/Y1 after growing is not a star cell.
        if (!stars.ContainsKey(key))
        {
            return;
        }
        LightLine ll = new LightLine(temlL.X1, temlL.Y1, 0);
        // 根据光源符号生成一条光线
        if (stars[key].Type == 1)
        {
            ll.Angle = 4;
            lights.Add(ll);
            buildAngle4();
        }
        else
        {
            ll.Angle = 2;
            lights.Add(ll);
            buildAngle2();
        }
    }

    // 沿方向2生成光线
    private void buildAngle2()
    {
        // Mirrors buildAngle1 for direction 2: room is limited by X1 - minX and Y1 - minY. Type-1
        // stars turn to direction 3, others to direction 1.
        if (lineCount-- < 0)
        {
            return;
        }
        // 生成长度，计算出最大长度，然后在1个长度和最大长度间生成一个随机数
        // 计算最大长度
        int maxLenth = 0;
        LightLine temlL = lights[lights.Count - 1];
        // 水平条件
        maxLenth = temlL.X1 - minX;
        if (maxLenth > (temlL.Y1 - minY))
        {
            maxLenth = temlL.Y1 - minY;
        }
        if (maxLenth < 1)
        {
            return;
        }
        int lenth = 0;
        if (maxLenth <= 1)
        {
            lenth = 1;
        }
        else
        {
            lenth = ra.Next(1, maxLenth);
        }
        temlL.Lenth += lenth;
        // 判读目标位置是否为光源
        int key = temlL.X1 + temlL.Y1 * 9;
        if (!stars.ContainsKey(key))
        {
            return;
        }
        LightLine ll = new LightLine(temlL.X1, temlL.Y1, 0);
        // 根据光源符号生成一条光线
        if (stars[key].Type == 1)
        {
            ll.Angle = 3;
            lights.Add(ll);
            buildAngle3();
        }
        else
        {
            ll.Angle = 1;
            lights.Add(ll);
            buildAngle1();
        }
    }

    // 沿方向3生成光线
    private void buildAngle3()
    {
        // Direction 3: room is limited by X1 - minX and maxY - Y1. Type-1 stars turn to direction
        // 2, others to direction 4.
        if (lineCount-- < 0)
        {
            return;
        }
        // 生成长度，计算出最大长度，然后在1个长度和最大长度间生成一个随机数
        // 计算最大长度
        int maxLenth = 0;
        LightLine temlL = lights[lights.Count - 1];
        // 水平条件
        maxLenth = temlL.X1 - minX;
        if (maxLenth > (maxY - temlL.Y1))
        {
            maxLenth = maxY - temlL.Y1;
        }
        if (maxLenth < 1)
        {
            return;
        }
        int lenth = 0;
        if (maxLenth <= 1)
        {
            lenth = 1;
        }
        else
        {
            lenth = ra.Next(1, maxLenth);
        }
        temlL.Lenth += lenth;
        // 判读目标位置是否为光源
        int key = temlL.X1 + temlL.Y1 * 9;
        if (!stars.ContainsKey(key))
        {
            return;
        }
        LightLine ll = new LightLine(temlL.X1, temlL.Y1, 0);
        // 根据光源符号生成一条光线
        if (stars[key].Type == 1)
        {
            ll.Angle = 2;
            lights.Add(ll);
            buildAngle2();
        }
        else
        {
            ll.Angle = 4;
            lights.Add(ll);
            buildAngle4();
        }
    }

    // 沿方向4生成光线
    private void buildAngle4()
    {
        // Direction 4: room is limited by maxX - X1 and maxY - Y1. Type-1 stars turn to direction
        // 1, others to direction 3.
        if (lineCount-- < 0)
        {
            return;
        }
        // 生成长度，计算出最大长度，然后在1个长度和最大长度间生成一个随机数
        // 计算最大长度
        int maxLenth = 0;
        LightLine temlL = lights[lights.Count - 1];
        // 水平条件
        maxLenth = maxX - temlL.X1;
        if (maxLenth > (maxY - temlL.Y1))
        {
            maxLenth = maxY - temlL.Y1;
        }
        if (maxLenth < 1)
        {
            return;
        }
        int lenth = 0;
        if (maxLenth <= 1)
        {
            lenth = 1;
        }
        else
        {
            lenth = ra.Next(1, maxLenth);
        }
        temlL.Lenth += lenth;
        // 判读目标位置是否为光源
        int key = temlL.X1 + temlL.Y1 * 9;
        if (!stars.ContainsKey(key))
        {
            return;
        }
        LightLine ll = new LightLine(temlL.X1, temlL.Y1, 0);
        // 根据光源符号生成一条光线
        if (stars[key].Type == 1)
        {
            ll.Angle = 1;
            lights.Add(ll);
            buildAngle1();
        }
        else
        {
            ll.Angle = 3;
            lights.Add(ll);
            buildAngle3();
        }
    }

    public void Init()
    {

    }

    void nextShow(bool par = true)
    {

    }

    public void Update()
    {

    }

    public static bool printf = false;

  
}

/// <summary>
/// A reflector cell whose type decides whether light passes, stops, or stops and turns, with up to
/// four linked star slots.
/// </summary>
public class Reflect
{
    public Reflect(int id, int type)
    {
        this.id = id;
        this.type = type;
    }
    int id;
    public int Id
    {
        get { return id; }
    }
    int type;
    // 0空白， 1虚框， 2非虚框
    public int Type
    {
        get { return type; }
        set { type = value; }
    }
    /// <summary>
    /// Slots 1 to 4 back S1 to S4, and an unset slot reads as null.
    /// </summary>
    Dictionary<int, Star> stars = new Dictionary<int, Star>();
    public Star S1
    {
        get { return GetStar(1); }
        set { SetStar(1, value); }
    }
    public Star S2
    {
        get { return GetStar(2); }
        set { SetStar(2, value); }
    }
    public Star S3
    {
        get { return GetStar(3); }
        set { SetStar(3, value); }
    }
    public Star S4
    {
        get { return GetStar(4); }
        set { SetStar(4, value); }
    }


    public void SetStar(int index, Star r)
    {
        if (stars.ContainsKey(index))
        {
            stars[index] = r;
        }
        else
        {
            stars.Add(index, r);
        }
    }

    public Star GetStar(int index)
    {
        if (stars.ContainsKey(index))
        {
            return stars[index];
        }
        return null;
    }
}
/// <summary>
/// A star cell with its type and up to two linked reflectors. These are stored under slots 1 and 2
/// behind R1 and R2, and an unset slot reads as null.
/// </summary>
public class Star
{

    public Star(int id, int type)
    {
        this.id = id;
        this.type = type;
    }
    int id;
    // 1 右倾， 2左倾
    int type;
    public Reflect R1
    {
        get { return GetReflect(1); }
        set { SetReflect(1, value); }
    }
    public Reflect R2
    {
        get { return GetReflect(2); }
        set { SetReflect(2, value); }
    }
    public Reflect r1;
    public Reflect r2;
    Dictionary<int, Reflect> reflects = new Dictionary<int, Reflect>();

    public int Type
    {
        get { return type; }
    }

    public void SetReflect(int index, Reflect r)
    {
        if (reflects.ContainsKey(index))
        {
            reflects[index] = r;
        }
        else
        {
            reflects.Add(index, r);
        }
    }

    public Reflect GetReflect(int index)
    {
        if (reflects.ContainsKey(index))
        {
            return reflects[index];
        }
        return null;
    }
}

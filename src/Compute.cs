/*
 * Applies queued arithmetic operations to a list of integer values, one operation per time
 * interval, and reports whether the values reached their targets. Calculate queues operation keys.
 * Update is called each frame: show_stamp paces the queue, and _calculate applies each key to the
 * next value in round-robin order and reports it through ComputeManager.Instance.ShowResult. A
 * value pinned at int.MaxValue or int.MinValue stays fixed and is shown as Infinity. Once the
 * queue drains after a Calculate call, _checkWin reports the outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 该方法为核心计算方法
/// </summary>
internal class Compute
{

    private delegate void CalculateDelegate(int index);
    /// <summary>
    /// 操作符
    /// </summary>
    private string _sign;
    /// <summary>
    /// 计算方法列表
    /// </summary>
    private Dictionary<string, CalculateDelegate> calfuns = new Dictionary<string, CalculateDelegate>();


    // 计算数量
    private int count;
    /// <summary>
    /// index counts operations applied since the last Calculate call, and index % count picks the
    /// value to change. For example, with two targets, operations 1, 2 and 3 go to values 0, 1 and
    /// 0.
    /// </summary>
    private int index;
    /// <summary>
    /// step adds up the keys from every Calculate call, unknown keys included, and is sent with the
    /// final result.
    /// </summary>
    private int step;
    /// <summary>
    /// status is 1 while a batch is pending, so the end-of-batch check in Update runs only once.
    /// </summary>
    private int status;

    // 目标数据
    private List<int> targets = new List<int>();
    // 计算结果数据
    private List<int> values = new List<int>();

    // 运算符队列
    private List<string> _signs = new List<string>();
    /// <summary>
    /// _show_timepoint accumulates frame time; _show_timestamp is the seconds between applied
    /// operations, and zero stops processing.
    /// </summary>
    protected float _show_timepoint;
    protected float _show_timestamp = 0.3f;


    public Compute(List<int> tars)
    {
        foreach (var tar in tars)
        {
            targets.Add(tar);
            values.Add(0);
        }
        this.count = targets.Count;
        calfuns.Add("+1", _add);
        calfuns.Add("-1", _sub);
        calfuns.Add("x2", _double);
        calfuns.Add("%2", _halve);
        calfuns.Add("平方", _square);
        calfuns.Add("立方", _cube);

        this.step = 0;
    }

    /// <summary>
    /// 计算
    /// </summary>
    public void Update()
    {
        if (show_stamp())
        {
            _calculate();
        }
        else
        {
            // This is reached only after the last queued key has been applied.
            if (_signs.Count == 0 && status == 1)
            {
                status = 0;
                _checkWin();
            }
        }

    }

    public void Calculate(List<string> keys)
    {
        // With no targets, index % count would divide by zero, so nothing is queued.
        if (count <= 0)
        {
            return;
        }
        foreach (var key in keys)
        {
            _signs.Add(key);
        }
        // This restarts the rotation at the first value, which also applies to keys still queued
        // from an earlier call.
        this.index = 0;
        status = 1;
        this.step += keys.Count();
    }

    /// <summary>
    /// Time accumulates only while keys are queued. When it passes the interval, the remainder is
    /// kept and no delta time is added that frame; for example, 0.35 with a 0.3 interval leaves
    /// 0.05.
    /// </summary>
    protected bool show_stamp()
    {
        if (_show_timestamp == 0)
        {
            return false;
        }
        if (_signs.Count == 0)
        {
            return false;
        }
        if (_show_timepoint > _show_timestamp)
        {
            _show_timepoint = _show_timepoint % _show_timestamp;
            return true;
        }
        _show_timepoint += Time.deltaTime;
        return false;
    }

    private void _calculate()
    {
        var i = index % count;
        var key = _signs[0];
        Debug.LogError("start " + key + "_" + (index + 1));
        // An unknown key is removed from the queue without changing a value or advancing index.
        if (calfuns.ContainsKey(key))
        {
            calfuns[_signs[0]].Invoke(i);
            index++;
            if (values[i] == int.MaxValue || values[i] == int.MinValue)
            {
                ComputeManager.Instance.ShowResult(i, key, "Infinity");
            }
            else
            {
                ComputeManager.Instance.ShowResult(i, key, values[i].ToString());
            }
        }
        _signs.Remove(_signs[0]);
        Debug.LogError("end " + key + "_" + index);
    }



    private void _add(int i)
    {
        if (!_checkInt32(values[i]))
        {
            return;
        }
        this.values[i]++;
    }

    private void _sub(int i)
    {
        if (!_checkInt32(values[i]))
        {
            return;
        }
        this.values[i]--;
    }

    private void _double(int i)
    {
        if (!_checkInt32(values[i]))
        {
            return;
        }
        // Widening to long lets the doubling exceed the int range before cnInt32 clamps it.
        long tlong = values[i];
        tlong *= 2;
        this.values[i] = cnInt32(tlong);
    }

    private void _halve(int i)
    {
        if (!_checkInt32(values[i]))
        {
            return;
        }
        // Integer division truncates toward zero, so -3 becomes -1.
        this.values[i] = this.values[i] / 2;

    }

    private void _square(int i)
    {
        if (!_checkInt32(values[i]))
        {
            return;
        }
        long tlong = values[i];
        tlong *= tlong;
        this.values[i] = cnInt32(tlong);
    }

    private void _cube(int i)
    {
        if (!_checkInt32(values[i]))
        {
            return;
        }
        long tlong = values[i];
        long tint = 0;
        // The square of any int fits in a long; multiplying again is skipped once it reaches
        // int.MaxValue so the long cannot overflow, a negative value keeps its sign, and cnInt32
        // clamps instead. For example 2000 cubed is 8,000,000,000, which clamps to int.MaxValue,
        // and -50000 cubed clamps to int.MinValue.
        tint = tlong * tlong;
        if (tint < int.MaxValue)
        {
            tint *= tlong;
        }
        else if (tlong < 0)
        {
            tint = -tint;
        }
        this.values[i] = cnInt32(tint);
    }

    /// <summary>
    /// A value at either int limit is treated as saturated, and every operation leaves it
    /// unchanged.
    /// </summary>
    private bool _checkInt32(int value)
    {
        if (value == int.MaxValue || value == int.MinValue)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clamps to the int range, so an overflow becomes int.MaxValue or int.MinValue.
    /// </summary>
    private int cnInt32(long value)
    {
        long tlong = value;
        if (tlong > int.MaxValue)
        {
            tlong = int.MaxValue;
        }
        if (tlong < int.MinValue)
        {
            tlong = int.MinValue;
        }
        return (int)tlong;
    }

    /// <summary>
    /// 判断是否计算成功
    /// </summary>
    private void _checkWin()
    {
        bool win = true;
        for (int i = 0; i < targets.Count; i++)
        {
            // A target of 0 ends the comparison, so later positions count as matched.
            if (targets[i] == 0)
            {
                break;
            }
            if (targets[i] != values[i])
            {
                win = false;
                break;
            }
        }
        if (win)
        {
            // step is passed in the index argument's position.
            ComputeManager.Instance.ShowResult(step, string.Empty, "win");
        }
        else
        {
            ComputeManager.Instance.ShowResult(step, string.Empty, "not");
        }
    }
}

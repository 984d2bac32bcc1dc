/// <summary>
/// Shows one result: the slot (or the step count), the operation and the value, "Infinity", "win"
/// or "not".
/// </summary>
public delegate void ShowValue(int index, string sign, string result);

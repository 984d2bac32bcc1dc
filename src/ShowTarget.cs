using System.Collections.Generic;

/// <summary>
/// Shows a round's targets.
/// </summary>
public delegate void ShowTarget(List<string> targets);

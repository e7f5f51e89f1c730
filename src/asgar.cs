using UnityEngine;

/// <summary>
/// Stationary talker with the same blink and talk face cycle as gassab.
/// </summary>
public class asgar : gassab
{
}

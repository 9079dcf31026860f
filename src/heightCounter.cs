using UnityEngine;

/// <summary>
/// Counts the branches passed in this run.
/// </summary>
public class heightCounter : MonoBehaviour {

    public int height;

    public void count()
    {
        height++;
    }
}

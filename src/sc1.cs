using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Loads the scene at build index 0 as soon as this object starts.
/// </summary>
public class sc1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SceneManager.LoadScene(0);
    }


}

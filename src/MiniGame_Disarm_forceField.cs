using UnityEngine;

/// <summary>
/// Side bumper: when the pointer enters it, its velocity is replaced with forceValue, turning it
/// back.
/// </summary>
public class MiniGame_Disarm_forceField : MonoBehaviour
{
    /// <summary>
    /// Wskazanie na wskaźnik, który będzie przyciągany
    /// </summary>
    public GameObject wskaznikObject;
    /// <summary>
    /// Referencja do ciała wskaźnika
    /// </summary>
    protected Rigidbody2D wskaznikBody;


    /// <summary>
    /// Wartość przyciągania w podanym myśli kierunku
    /// </summary>
    [HideInInspector]
    public Vector2 forceValue;
	
    void Awake()
    {
        // Fetched in Awake, so wskaznikObject must already be assigned in the scene.
        wskaznikBody = wskaznikObject.GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == wskaznikObject)
        {
            // The velocity is replaced, not added to, so the pointer leaves at the same speed on
            // every bounce.
            wskaznikBody.velocity = forceValue;
        }
    }
}

using UnityEngine;

//Player's ball: carries the colour it must pass rings on.
public class Ball : MonoBehaviour
{
    private MeshRenderer _renderer;//ball's own renderer

    private void Awake()
    {
        _renderer = GetComponent<MeshRenderer>();
    }

    public void SetNewColor(Color color)
    {
        _renderer.material.color = color;
    }
}

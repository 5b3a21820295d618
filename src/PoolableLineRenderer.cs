using UnityEngine;

public class PoolableLineRenderer : PoolableObject
{
    public LineRenderer lineRenderer { get; private set; }

    public Material dottedMaterial;
    public Material dashedMaterial;
    private bool _isDotted = true;

    /// <summary>
    /// Skips work when the style is unchanged; otherwise it replaces its material instance with a
    /// new one.
    /// </summary>
    public void SetDottedMaterial(bool is_dotted)
    {
        if (is_dotted == _isDotted)
        {
            return;
        }

        Destroy(lineRenderer.material);
        lineRenderer.material = new Material(is_dotted ? dottedMaterial : dashedMaterial);

        _isDotted = is_dotted;
    }

    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        // Each line has exactly two points, a start and an end.
        lineRenderer.positionCount = 2;

        // A copy so later edits do not change the shared material; this matches _isDotted starting
        // true.
        lineRenderer.material = new Material(dottedMaterial);
    }
}

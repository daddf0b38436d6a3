/*
 * Animates a water mesh by raising or lowering each vertex by a sine of time plus the vertex's own
 * coordinates; the shape is recalculated only every interval seconds, not every frame.
 */
using UnityEngine;

public class animaAgua : MonoBehaviour {

	private Mesh mesh;
	private Vector3[] m_BaseHeight;
	public float m_WaveSpeed = 1.0f;    
	public float m_WaveScale = 1.0f;
	public float lastTime;
	public float interval=1;
	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshFilter> ().mesh;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > lastTime + interval) {
			CalculateWaves ();
			lastTime = Time.time;
		}
	}

	void CalculateWaves()
	{
		if(m_BaseHeight == null)
		{
			// The rest shape is stored once, so each wave is built from it and offsets never add
			// up over time.
			m_BaseHeight = mesh.vertices;
		}

		Vector3[] vertices = new Vector3[m_BaseHeight.Length];
        
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vertex = m_BaseHeight[i];
			// Adding the coordinates shifts the phase from vertex to vertex, so the surface
			// ripples instead of rising and falling as one piece.
			vertex.y += Mathf.Sin(Time.time * m_WaveSpeed + m_BaseHeight[i].x + m_BaseHeight[i].y + m_BaseHeight[i].z) * m_WaveScale;
      
			vertices[i] = vertex;
		}

		mesh.vertices = vertices;
		mesh.RecalculateNormals();
	}
}

/*
 * Recolours a UI graphic's mesh with a vertical gradient from bottomColor at its lowest vertex to
 * topColor at its highest. ModifyMesh pulls the vertex stream, ModifyVertices blends each vertex
 * colour by its height, and the triangles are rebuilt. UiEffectListPool keeps one shared pool of
 * lists per element type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

#region UiEffect
namespace UiEffect
{
    public static class UiEffectListPool<T>
    {
        /// <summary>
        /// Lists are cleared when they are released, so Get hands back empty lists.
        /// </summary>
        private static readonly UiEffectObjectPool<List<T>> s_ListPool = new UiEffectObjectPool<List<T>>(null, l => l.Clear());
        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
#endregion UiEffect

#region Gradient
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    public Color32 topColor = Color.white;
    [SerializeField]
    public Color32 bottomColor = Color.black;
    
	public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;
        
        var vertexList = new List<UIVertex>();
		vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);
        
		// Clears the helper and rebuilds it from the recoloured triangle stream, replacing the
		// original geometry.
		vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }
    
    public void ModifyVertices(List<UIVertex> vertexList)
    {
        int vertexCount = vertexList.Count;
        if (vertexCount == 0)
            return;
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;
        // Finds the lowest and highest y, starting from the first vertex.
        for (int i = 1; i < vertexCount; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
				topY = y;
			else if (y < bottomY)
				bottomY = y;
        }
        
        float uiElementHeight = topY - bottomY;
        
        for (int i = 0; i < vertexCount; i++)
		{
            UIVertex uiVertex = vertexList[i];
            // The blend is the vertex's height within the element. With bottom 0 and top 100, a
            // vertex at 25 gets a quarter of the way from bottomColor to topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
			vertexList[i] = uiVertex;
		}
    }
}
#endregion Gradient

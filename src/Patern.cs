using UnityEngine;

/// <summary>
/// A pattern shelf: shows the chosen pattern as the shop's preview does.
/// </summary>
public class Patern : MonoBehaviour {

	public void SetPatern(PaternItem item){
		Material material = GetComponent<Renderer>().material;
		material.SetColor("_node_7", item.mainColor);
		material.SetTextureScale("_node_2", new Vector2(0.1f, 0.1f));
		material.SetTextureOffset("_node_2", new Vector2(0.25f * item.texOffsetX + 0.075f, 0.25f * item.texOffsetY + 0.075f));
	}
}

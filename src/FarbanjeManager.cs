using UnityEngine;

/// <summary>
/// The painting tools: the bottle shown and the colour, type and pattern that painting uses next.
/// </summary>
public class FarbanjeManager : MonoBehaviour {

	public Color color;
	public string type;
	public string patern;

	/// <summary>
	/// The bottle's parts take the item's meshes and the given materials.
	/// </summary>
	public void ChangeMeshBocica(LakItem item, Material lak, Material staklo, Material poklopac){
		SetPart("ChinaGlazeLak", Parser.GetMeshLak(item.meshBocica), lak);
		SetPart("ChinaGlazeStaklo", Parser.GetMeshStaklo(item.meshBocica), staklo);
		SetPart("poklopac", Parser.getMeshPoklopca(int.Parse(item.meshPoklopac)), poklopac);
	}

	private void SetPart(string part, Mesh mesh, Material material){
		transform.FindChild(part).GetComponent<MeshFilter>().mesh = mesh;
		transform.FindChild(part).GetComponent<Renderer>().material = material;
	}

	public void ChangeColor(Color boja, string tip){
		color = boja;
		type = tip;
	}

	public void SetPatern(string polica){
		patern = polica;
	}
}

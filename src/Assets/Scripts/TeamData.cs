/// <summary>
/// Serializable per-team stats and texture record, copied by SetStats into static holders.
/// </summary>
[System.Serializable]
public class Team{
	public string name;
	public float speed = 7;
	public float attack = 1;
	public float AI_anticipation = 2;
	public float AI_viewDistance = 4;
	public UnityEngine.Texture playerTextures;
}

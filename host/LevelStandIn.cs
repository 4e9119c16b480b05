using UnityEngine;

/// <summary>
/// Stand-in for a level scene's own objects and scripts, which are not rebuilt: a root with a
/// "Deko" child and a LODGroup, a 9 x 9 board the pointer can hit, one "Dragable" block, and this
/// script, which gives the level its arrow stock, two mice and one blocked cell.
/// </summary>
public class LevelStandIn : MonoBehaviour
{
	public static void Build(string scene)
	{
		GameObject root = new GameObject(scene);
		root.AddComponent<LODGroup>();
		new GameObject("Deko").transform.SetParent(root.transform,false);
		GameObject board = new GameObject("Board");
		board.transform.SetParent(root.transform,false);
		board.transform.position = new Vector3(4.5F,-0.5F,-4.5F);
		board.transform.localScale = new Vector3(9,1,9);
		board.layer = MenuScene.BoardLayer;
		board.AddComponent<BoxCollider>();
		GameObject block = new GameObject("Block");
		block.transform.SetParent(root.transform,false);
		block.transform.position = new Vector3(0.5F,0.5F,-8.5F);
		block.tag = "Dragable";
		block.layer = MenuScene.BoardLayer;
		block.AddComponent<BoxCollider>();
		block.AddComponent<DragObject>();
		root.AddComponent<LevelStandIn>();
	}

	void Awake()
	{
		GameManager.instance.current_level_obj = gameObject;
		GameManager.instance.OnLevel_loaded += loaded;
	}

	void OnDestroy()
	{
		GameManager.instance.OnLevel_loaded -= loaded;
	}

	void loaded(bool reset)
	{
		GameManager.instance.up_arrows = 2;
		GameManager.instance.down_arrows = 2;
		GameManager.instance.left_arrows = 2;
		GameManager.instance.right_arrows = 1;
		GameManager.mice_in_level += 2;
		GameManager.instance.PlaceObject(new Vector2(4,4),arrowType.up,null,Objekte.CantPlace,false);
	}

	/// <summary>
	/// While the mice run, one more of them reaches its goal.
	/// </summary>
	public void ReachGoal()
	{
		if(GameManager.instance.play && GameManager.mice_in_goal < GameManager.mice_in_level)
			GameManager.mice_in_goal++;
	}
}

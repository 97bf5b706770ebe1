using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  召喚シーン
/// </summary>
public class SceneSummon : SceneObject {

	/// <summary>
	/// 開始時に1回だけ実行する関数
	/// </summary>
	public override void Start(){
		// The summon scene has no setup of its own; everything is handled by SceneObject.
		base.Start();
	}
	
	/// <summary>
	/// 更新前に1度だけ実行する関数
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
	}
	
	/// <summary>
	/// 毎フレーム実行される
	/// </summary>
	public void Update()
	{
		// 未初期化の場合
		if( isInitialized == false ){
			
			// Same one-time initialization guard as the other scenes; the first frame only
			// initializes.
			if( isStartInitialize == false ){
				isStartInitialize = true;
				
				// 初期化
				initialize();
				
				isInitialized = true;
			}
			
			return;
		}
		
		// アクティブな場合
		if( isActive == true ){
		
		}
	}

	/// <summary>
	/// シーン表示した時に呼び出される処理
	/// </summary>
	public override void SceneEnable()
	{
		base.SceneEnable();
		
	}
	
	/// <summary>
	/// シーンを非表示にするときに呼び出される処理
	/// </summary>
	public override void SceneDisable()
	{
		base.SceneDisable();
	}

}

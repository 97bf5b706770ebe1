// TEMPORARY placeholder so the build is green while SceneBattle.cs and BTManager.13.cs are written:
// whoever adds src/SceneBattle.cs or src/BTManager.13.cs deletes the matching line below.
public class SceneBattle : SceneObject { public void dispDeckInfo(){} public bool OnClick_dispCardInfo(int i){return false;} }
public partial class BTManager { void useCardSpecial(short p, UnitCardStruct c){} }

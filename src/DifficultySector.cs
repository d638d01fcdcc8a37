/// <summary>
/// One difficulty step of LevelData, set in the editor.
/// </summary>
[System.Serializable]
public class DifficultySector {
}

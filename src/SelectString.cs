/// <summary>
/// String selection helper; Define.cs aliases it as S and uses nothing of it.
/// </summary>
public static class SelectString {
}

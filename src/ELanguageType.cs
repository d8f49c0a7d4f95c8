 /// <summary>
 /// Supported text languages; Max, valued 2, sits one past the last real language.
 /// </summary>
 public enum ELanguageType
{
    SimpleChinese,
    English,
    Max
}

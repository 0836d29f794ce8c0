/// <summary>
/// 可序列化的数组包装(见 XArray.cs)
/// </summary>
[System.Serializable]
public class Array<T>
{
}

/// <summary>
/// 可序列化的数组包装, 用于在面板中编辑多维数组(见 XArray.cs)
/// </summary>
[System.Serializable]
public class Array<T>
{
    public T[] array;
}

/// <summary>
/// 家长验证的类型
/// </summary>
public enum VerifyType
{
    KidVerfity,
}

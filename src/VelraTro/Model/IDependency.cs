namespace VelraTro.Model;

/// <summary>
/// 依赖标记接口
/// </summary>
public interface IDependency
{
}

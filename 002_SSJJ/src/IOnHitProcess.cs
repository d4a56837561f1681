/// <summary>
/// Something a hit can be passed to, owned by an entity of type T (a PVE Bone is owned by its
/// PveBaseEntity).
/// </summary>
public interface IOnHitProcess<T>
{
    void Init(T e);
    void OnHitProcess(BeingHitData data);
}

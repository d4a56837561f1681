/*
 * Base transition condition; subclasses override Check, which otherwise always returns false.
 */
namespace SSJJ.Pve
{
    public class BaseConditions <T> where T : PveBaseEntity
    {
        //条件检查
        public virtual bool Check(T entity)
        {
            return false;
        }
    }
}

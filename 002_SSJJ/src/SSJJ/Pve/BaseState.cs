/*
 * Base state whose enter, execute and exit hooks do nothing until a subclass overrides them for
 * its entity.
 */
namespace SSJJ.Pve
{
    public class BaseState<T>
    {
        //目标的状态或类
        public T Target;

        //进入状态
        public virtual void Enter(T entity)
        {
        }

        //正在执行
        public virtual void Execute(T entity)
        {
        }

        //状态完成退出
        public virtual void Exit(T entity)
        {
        }
    }
}

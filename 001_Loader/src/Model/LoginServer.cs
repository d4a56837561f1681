/*
 * Internal class with no members or behaviour.
 */
namespace Loader.Model
{
    class LoginServer
    {
    }
}

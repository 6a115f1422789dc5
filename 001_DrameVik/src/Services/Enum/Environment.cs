/*
 * Deployment environments, implicitly numbered 0, 1 and 2 in declaration order.
 */
namespace DrameVik.Services.Enum
{
    public enum Environment
    {
        DEV,
        TEST,
        PROD
    }
}

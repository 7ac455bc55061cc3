/*
 * Registers the authentication services with Autofac. TokenManager is a single shared instance, so
 * every consumer sees the same tokens and function list. LoginClient and UserClaimClient are
 * created anew on each resolve.
 */
using Autofac;
using DependencyInjection;
using Authentication.ClaimClient;

namespace Authentication
{
    public class AuthenticationConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {

            RegistrationExtensions.RegisterType<TokenManager>(builder)
                .As<ITokenManager>()
                .SingleInstance();

            RegistrationExtensions.RegisterType<LoginClient>(builder)
                .As<ILoginClient>()
                .InstancePerDependency();

            RegistrationExtensions.RegisterType<UserClaimClient>(builder)
                .As<IUserClaimClient>()
                .InstancePerDependency();
        }
    }
}

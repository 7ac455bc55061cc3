/*
 * A WCF operation attribute that makes each marked service method require a cached user token.
 * ApplyDispatchBehavior registers the attribute as a parameter inspector, so BeforeCall runs
 * before the operation and calls CheckToken. CheckToken reads the "TokenHeader" message header,
 * looks the token up in CashUsersToken.Users, and throws SecurityException when the token is
 * absent, unknown or expired. On success it records the token in the HTTP request's Items, where
 * CashUsersToken.GetUserData reads it, and pushes the expiry eight hours ahead. The remaining
 * interface members do nothing.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.IdentityModel.Tokens;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Security;

namespace WebOrderModel.WCFServiceClasses
{
    [AttributeUsage(AttributeTargets.Method)]
    public class TokenControl : Attribute, IOperationBehavior, IParameterInspector
    {
        //Sonrası
        #region IParameterInspector Members
        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
        {

        }
        #endregion
        #region IOperationBehavior Members
        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {

        }

        public void Validate(OperationDescription operationDescription)
        {

        }
        #endregion

        //Öncesi

        public object BeforeCall(string operationName, object[] inputs)
        {
            // A thrown SecurityException stops the operation from running. The null return is the
            // correlation state, which AfterCall ignores.
            CheckToken(operationName);
            return null;
        }

        /// <summary>
        /// Public and static, so it can also be called directly; operationName only appears in
        /// error messages. Error3 means there is no operation context, Error4 means the header is
        /// absent, and Error5 means the token is empty or unknown.
        /// </summary>
        public static void CheckToken(string operationName = "")
        {
            if (OperationContext.Current != null
                && OperationContext.Current.IncomingMessageHeaders.FindHeader("TokenHeader", "TokenNameSpace") > -1)
            {
                string userToken = System.Convert.ToString(OperationContext.Current.IncomingMessageHeaders.GetHeader<string>("TokenHeader", "TokenNameSpace"));
                UserData userData = null;
                // Users is shared by all requests, so lookups and removals both lock it.
                lock (CashUsersToken.Users)
                {
                    if (!String.IsNullOrEmpty(userToken))
                        CashUsersToken.Users.TryGetValue(userToken, out userData);
                }
                if (userData != null)
                {
                    // An expired token is removed at once, periodic pruning gets a chance to run,
                    // and then the call fails with Error1.
                    if (userData.ExpireDate <= DateTime.Now)
                    {
                        lock (CashUsersToken.Users)
                        {
                            CashUsersToken.Users.Remove(userToken);
                        }
                        CashUsersToken.RemoveExpireds();
                        throw new SecurityException($"Error1: Token has expired! - operationName: {operationName}");
                    }
                    // The token has to be placed in the HTTP request's Items, so a call with no
                    // HttpContext fails here.
                    if (HttpContext.Current == null)
                        throw new SecurityException($"Error2: Token was not found! - operationName: {operationName}");
                    // Added only once per request; a later check in the same request leaves the
                    // existing item.
                    if (!HttpContext.Current.Items.Contains("token"))
                        HttpContext.Current.Items.Add("token", userToken);
                    // Sliding expiry: each successful call sets the expiry to eight hours from
                    // now, whatever ExpireHours CreateToken used. A token created with 24 hours
                    // expires eight hours after its next checked call.
                    userData.ExpireDate = DateTime.Now.AddHours(8);
                }
                else
                    throw new SecurityException($"Error5: Token was not found!- operationName: {operationName}");
            }
            else if (OperationContext.Current == null)
                throw new SecurityException($"Error3: Token null! - operationName: {operationName}");
            else if (!(OperationContext.Current.IncomingMessageHeaders.FindHeader("TokenHeader", "TokenNameSpace") > -1))
                throw new SecurityException($"Error4: Token was not found! - operationName: {operationName}");
            else
                throw new SecurityException($"Error5: Token was not found!- operationName: {operationName}");
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            // Without this registration BeforeCall never runs and the operation is not protected.
            dispatchOperation.ParameterInspectors.Add(this);
        }


    }
}

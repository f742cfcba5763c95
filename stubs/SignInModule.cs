// Stand-in for the system's sign-in (its login page is not part of this program):
// a request that carries user=NAME signs NAME in, kept in the session as LoginUserId and LoginUserName.
using System;
using System.Web;

namespace Stubs
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAcquireRequestState += SignIn;
        }

        private void SignIn(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string user = context.Request.QueryString["user"];
            if (user != null && context.Session != null)
            {
                context.Session["LoginUserId"] = user;
                context.Session["LoginUserName"] = user;
            }
        }

        public void Dispose()
        {
        }
    }
}

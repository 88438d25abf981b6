using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading;
using System.Threading.Tasks;

namespace Api
{
    public static class Program
    {
        public static void Main()
        {
            WebServiceHost host = CreateHost();
            host.Open();
            Console.WriteLine("Listening on " + host.BaseAddresses[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static WebServiceHost CreateHost()
        {
            WebServiceHost host = new WebServiceHost(typeof(MemberService), new Uri(ConfigurationManager.AppSettings["BaseAddress"]));
            // A new MemberService for each call, as .NET gives a binding without sessions; Mono would keep one.
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IMemberService), new WebHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
            // Mono's WCF writes a Task<T> result as the Task itself: describe the operation as returning T
            // and let an invoker wait for the task.
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                Type returned = operation.SyncMethod.ReturnType;
                if (returned.IsGenericType && returned.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    operation.Messages[1].Body.ReturnValue.Type = returned.GetGenericArguments()[0];
                    operation.Behaviors.Add(new TaskResult());
                }
            }
            return host;
        }

        private class TaskResult : IOperationBehavior, IOperationInvoker
        {
            private IOperationInvoker inner;

            public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
            {
                inner = dispatchOperation.Invoker;
                dispatchOperation.Invoker = this;
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                object task = inner.Invoke(instance, inputs, out outputs);
                return task.GetType().GetProperty("Result").GetValue(task, null);
            }

            public object[] AllocateInputs() { return inner.AllocateInputs(); }
            public bool IsSynchronous { get { return true; } }
            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) { throw new NotSupportedException(); }
            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) { throw new NotSupportedException(); }
            public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }
            public void Validate(OperationDescription operationDescription) { }
        }
    }
}

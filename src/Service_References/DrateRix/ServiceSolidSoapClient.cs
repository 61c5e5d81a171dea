using System;

namespace ZenlaFen.DrateRix
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceSolidSoapClient : System.ServiceModel.ClientBase<ServiceSolidSoap>, ServiceSolidSoap
    {
        public ServiceSolidSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string GetId(string value1, string value2, string value3)
        {
            return base.Channel.GetId(value1, value2, value3);
        }

        public string Register(string value1, UIT_Register value2, string value3, string value4, string value5)
        {
            return base.Channel.Register(value1, value2, value3, value4, value5);
        }

        public void RegisterIsOk(string value1, string value2)
        {
            base.Channel.RegisterIsOk(value1, value2);
        }

        public T_DistributorW GetDistributorInformations(string value1, string value2)
        {
            return base.Channel.GetDistributorInformations(value1, value2);
        }

        public DateTime GetInfoDTFC(string value1, string value2)
        {
            return base.Channel.GetInfoDTFC(value1, value2);
        }

        public string USoftwareOk(string value1, string value2, bool value3)
        {
            return base.Channel.USoftwareOk(value1, value2, value3);
        }
    }

    public class StructuralObject
    {
    }

    public class EntityKeyMember
    {
    }

    public class UIT_Register
    {
    }

    public class T_DistributorW
    {
    }
}

using System;

namespace ZenlaFen.DrateRix
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "http://www.vendor.example/webservices/", ConfigurationName = "DrateRix.ServiceSolidSoap")]
    public interface ServiceSolidSoap
    {
        [System.ServiceModel.OperationContract(Action = "http://www.vendor.example/webservices/GetId", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        string GetId(string value1, string value2, string value3);

        [System.ServiceModel.OperationContract(Action = "http://www.vendor.example/webservices/Register", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.ServiceKnownType(typeof(StructuralObject))]
        [System.ServiceModel.ServiceKnownType(typeof(EntityKeyMember[]))]
        string Register(string value1, UIT_Register value2, string value3, string value4, string value5);

        [System.ServiceModel.OperationContract(Action = "http://www.vendor.example/webservices/RegisterIsOk", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.ServiceKnownType(typeof(StructuralObject))]
        [System.ServiceModel.ServiceKnownType(typeof(EntityKeyMember[]))]
        void RegisterIsOk(string value1, string value2);

        [System.ServiceModel.OperationContract(Action = "http://www.vendor.example/webservices/GetDistributorInformations", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.ServiceKnownType(typeof(StructuralObject))]
        [System.ServiceModel.ServiceKnownType(typeof(EntityKeyMember[]))]
        T_DistributorW GetDistributorInformations(string value1, string value2);

        [System.ServiceModel.OperationContract(Action = "http://www.vendor.example/webservices/GetInfoDTFC", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.ServiceKnownType(typeof(StructuralObject))]
        [System.ServiceModel.ServiceKnownType(typeof(EntityKeyMember[]))]
        DateTime GetInfoDTFC(string value1, string value2);

        [System.ServiceModel.OperationContract(Action = "http://www.vendor.example/webservices/USoftwareOk", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.ServiceKnownType(typeof(StructuralObject))]
        [System.ServiceModel.ServiceKnownType(typeof(EntityKeyMember[]))]
        string USoftwareOk(string value1, string value2, bool value3);
    }
}

/*
 * Turns the library's admin results into COM-visible event data by copying fields in the
 * constructor. ClassInterfaceType.None means COM clients reach these members only through the
 * I-prefixed interfaces. The failure type adds the error kind and a free-text reason to the
 * identifiers both types share.
 */
using System;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.TransactionTotals;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneAdminFailureArgs : EventArgs, IVerifoneAdminFailureArgs
    {
        public string EcrId { get; set; }

        public string TerminalId { get; set; }

        public ServiceIdentificationType ServiceIdentification { get; set; }

        public FailureErrorType Error { get; set; }

        public string AdditionalReason { get; set; }

        /// <summary>
        /// A null result throws NullReferenceException at the first read, before any property is
        /// set.
        /// </summary>
        public VerifoneAdminFailureArgs(AdminFailureResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            ServiceIdentification = result.ServiceIdentification;
            Error = result.Error;
            AdditionalReason = result.AdditionalReason;
        }
    }


    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneAdminSuccessArgs : EventArgs, IVerifoneAdminSuccessArgs
    {
        public string EcrId { get; set; }

        public string TerminalId { get; set; }

        public ServiceIdentificationType ServiceIdentification { get; set; }

        /// <summary>
        /// The success form keeps only the identifiers, since AdminResult carries no error details.
        /// </summary>
        public VerifoneAdminSuccessArgs(AdminResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            ServiceIdentification = result.ServiceIdentification;
        }
    }
}

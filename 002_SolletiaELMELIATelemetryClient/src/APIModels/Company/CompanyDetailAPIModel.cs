/*
 * The detail answer lists a company's telemetry entries. The request names the company by its
 * database GUID as a Guid.
 */
using System;
using System.Collections.Generic;

namespace Solletia.ELMELIA.TelemetryClient.APIModels.Company
{
    public class CompanyDetailAPIModel
    {
        public List<CompanyPropertyAPIModel> CompanyProperties { get; set; }
    }

    public class CompanyDetailRequestAPIModel
    {
        public Guid CompanyDBGUID { get; set; }
    }
}

/*
 * Holds a company's property list, plus a request that selects a company by a Guid.
 */
using System;
using System.Collections.Generic;

namespace Solletia.ELMELIA.TelemetryClient.Models.Company
{
    public class CompanyDetailModel
    {
        public List<CompanyPropertyModel> CompanyProperties { get; set; }
    }

    public class CompanyDetailRequestModel
    {
        public Guid CompanyDBGUID { get; set; }
    }
}

/*
 * Wraps the telemetry service's dashboard endpoints in typed, exception-free calls. Each public
 * method follows the same path: it calls a private *API helper, which sends a GET or POST through
 * the inherited _TelemetryClient with its JWTToken and turns any thrown exception into a
 * ResultAPIModel with result false. The public method then checks that flag and the payload,
 * copies each API model into the matching client model, and returns a ResultModel whose
 * ExaException says whether it worked. Callers never receive an exception from these methods;
 * every failure comes back as an ExaException built from a message and the server's description or
 * the exception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solletia.Basic.Exceptions;
using Solletia.ELMELIA.TelemetryClient.APIModels;
using Solletia.ELMELIA.TelemetryClient.APIModels.Company;
using Solletia.ELMELIA.TelemetryClient.APIModels.Telemetry;
using Solletia.ELMELIA.TelemetryClient.Models;
using Solletia.ELMELIA.TelemetryClient.Models.Company;
using Solletia.ELMELIA.TelemetryClient.Models.Telemetry;

namespace Solletia.ELMELIA.TelemetryClient.Features;

/// <summary>
/// Keeps no state of its own beyond the endpoint constants below; the constructor argument is
/// handed straight to BaseFeatures, and _TelemetryClient is read from there on every request.
/// </summary>
public class DashboardData(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient) : BaseFeatures(u_ELMELIATelemetryAPIClient)
{
    /// <summary>
    /// Relative endpoint paths handed to the client's GetAsync or PostAsync; each constant is used
    /// by exactly one private *API helper.
    /// </summary>
    private const string CONST_FINDCOMPANY = "v1/telemetryData/findCompany";
    private const string CONST_COMPANYDETAIL = "v1/telemetryData/companyDetail";
    private const string CONST_COMPANYCOUNT = "v1/telemetryData/companyCount";
    private const string CONST_COMPANYCOUNTBYDAYS = "v1/telemetryData/companyCountByDays";
    private const string CONST_COMPANYTOTALCOUNTBYDAYS = "v1/telemetryData/companyTotalCountByDays";
    private const string CONST_COMPANYCOMPUTERS = "v1/telemetryData/companyComputersCount";
    private const string CONST_COMPUTERSCOUNT = "v1/telemetryData/computersCount";
    private const string CONST_DEVICESDETAIL = "v1/telemetryData/devicesDetail";
    private const string CONST_WEBSERVICESUMMARY = "v1/telemetryData/webServiceSummary";
    private const string CONST_COMPANYVERSIONS = "v1/telemetryData/companyVersions";

    /// <summary>
    /// Searches companies by identification number and name and maps each returned company into a
    /// CompanyModel, copying the same nine fields one to one.
    /// </summary>
    public async Task<ResultModel<List<CompanyModel>>> FindCompany(FindCompanyRequestModel u_FindCompanyRequestModel)
    {
        // The result starts from ExaException.GetDefault(), and its Result flag is set to true
        // only after mapping has finished, so every early return below comes back unsuccessful.
        ResultModel<List<CompanyModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            // The public request model is copied into the wire model here, so the API layer never
            // sees the caller's object.
            FindCompanyRequestAPIModel tmp_FindCompanyRequestAPIModel = new()
            {
                IdentificationNumber = u_FindCompanyRequestModel.IdentificationNumber,
                Name = u_FindCompanyRequestModel.Name
            };

            ResultAPIModel<List<CompanyAPIModel>> tmp_result = await FindCompanyAPI(tmp_FindCompanyRequestAPIModel);

            // A false flag can come from the server or from FindCompanyAPI's own catch; either way
            // its description is embedded in the error message and data stays unset.
            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní zoznamu firiem. '{tmp_result.description}'");
                return excResult;
            }

            // Unlike the other list methods, a null payload here is not an error: the ?? below
            // turns it into an empty sequence, so the caller gets an empty list with Result true.
            excResult.data = [];

            foreach (CompanyAPIModel con_Item in tmp_result.data ?? Enumerable.Empty<CompanyAPIModel>())
            {
                // An exception while copying one item is written to the console and only that item
                // is skipped, so three items with one failing give a successful result holding
                // two.
                try
                {
                    excResult.data.Add(new CompanyModel()
                    {
                        MinDate = con_Item.MinDate,
                        LastDate = con_Item.LastDate,
                        SendCount = con_Item.SendCount,
                        CompanyDBGUID = con_Item.CompanyDBGUID,
                        Name = con_Item.Name,
                        IdentificationNumber = con_Item.IdentificationNumber,
                        City = con_Item.City,
                        BranchName = con_Item.BranchName,
                        ActivationCode = con_Item.ActivationCode
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní zoznamu firiem. '{ex.Message}'");
                }
            }

            // Success is flagged only here, after the loop, so a result holding data also reports
            // success.
            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            // Any exception that escapes the steps above returns a fresh result, so partly filled
            // data in excResult is dropped and the caller sees only the error.
            return new ResultModel<List<CompanyModel>>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní zoznamu firiem. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Loads one company's telemetry properties by its CompanyDBGUID and maps each property into a
    /// CompanyPropertyModel.
    /// </summary>
    public async Task<ResultModel<CompanyDetailModel>> CompanyDetail(CompanyDetailRequestModel u_CompanyDetailRequest)
    {
        ResultModel<CompanyDetailModel> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            CompanyDetailRequestAPIModel tmp_CompanyDetailRequestAPI = new()
            {
                CompanyDBGUID = u_CompanyDetailRequest.CompanyDBGUID
            };

            ResultAPIModel<CompanyDetailAPIModel> tmp_result = await CompanyDetailAPI(tmp_CompanyDetailRequestAPI);

            // Returns the server's or the helper's description inside the error message and leaves
            // data unset.
            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní údajov firmy. '{tmp_result.description}'");
                return excResult;
            }

            // A successful reply without a property list is treated as an error. If data itself is
            // null, reading CompanyProperties throws, and the outer catch turns that into an error
            // result carrying the exception message instead.
            if (tmp_result.data.CompanyProperties == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní údajov firmy. '{tmp_result.description}'");
                return excResult;
            }

            // The detail model is created with an empty list first, so a reply holding zero
            // properties still succeeds with an empty, non-null CompanyProperties.
            excResult.data = new()
            {
                CompanyProperties = []
            };

            // Each property is copied field by field; a failure on one is logged to the console
            // and that property is left out.
            foreach (CompanyPropertyAPIModel con_Item in tmp_result.data.CompanyProperties)
            {
                try
                {
                    excResult.data.CompanyProperties.Add(new CompanyPropertyModel()
                    {
                        TelemetryType = con_Item.TelemetryType,
                        TelemetryDate = con_Item.TelemetryDate,
                        ValueGroupBy = con_Item.ValueGroupBy,
                        ValueNum = con_Item.ValueNum,
                        ValueStr = con_Item.ValueStr
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní údajov firmy. '{ex.Message}'");
                }
            }

            // Result is set true only after all properties have been processed.
            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<CompanyDetailModel>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní údajov firmy. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Fetches grouped device summaries (ValueGroupBy, ValueStr, Summary) through a GET with no
    /// request body.
    /// </summary>
    public async Task<ResultModel<List<TelemetryItemsSumModel>>> DevicesDetail()
    {
        ResultModel<List<TelemetryItemsSumModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<List<TelemetryItemsSumAPIModel>> tmp_result = await DevicesDetailAPI();

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní údajov zariadení. '{tmp_result.description}'");
                return excResult;
            }

            // Here, unlike FindCompany, a null payload under a true flag is reported as an error
            // and not as an empty list.
            if (tmp_result.data == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní údajov zariadení. '{tmp_result.description}'");
                return excResult;
            }

            excResult.data = [];

            // Items are copied in server order; one that throws while being copied is logged and
            // skipped without stopping the loop.
            foreach (TelemetryItemsSumAPIModel con_Item in tmp_result.data)
            {
                try
                {
                    excResult.data.Add(new()
                    {
                        ValueGroupBy = con_Item.ValueGroupBy,
                        ValueStr = con_Item.ValueStr,
                        Summary = con_Item.Summary
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní údajov zariadení. '{ex.Message}'");
                }
            }

            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<List<TelemetryItemsSumModel>>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní údajov zariadení. '{ex.Message}'")
            };
        }

        return excResult;
    }
    
    /// <summary>
    /// Same flow as DevicesDetail against the web service summary endpoint, returning the same
    /// TelemetryItemsSumModel shape.
    /// </summary>
    public async Task<ResultModel<List<TelemetryItemsSumModel>>> WebServicesSummary()
    {
        ResultModel<List<TelemetryItemsSumModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<List<TelemetryItemsSumAPIModel>> tmp_result = await WebServicesSummaryAPI();

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní sumarizačných údajov webových služieb. '{tmp_result.description}'");
                return excResult;
            }

            // A successful reply with no list is turned into an error that reuses the server
            // description.
            if (tmp_result.data == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní sumarizačných údajov webových služieb. '{tmp_result.description}'");
                return excResult;
            }

            excResult.data = [];

            foreach (TelemetryItemsSumAPIModel con_Item in tmp_result.data)
            {
                try
                {
                    excResult.data.Add(new()
                    {
                        ValueGroupBy = con_Item.ValueGroupBy,
                        ValueStr = con_Item.ValueStr,
                        Summary = con_Item.Summary
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní sumarizačných údajov webových služieb. '{ex.Message}'");
                }
            }

            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<List<TelemetryItemsSumModel>>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní sumarizačných údajov webových služieb. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Same flow as DevicesDetail, reading the endpoint held in CONST_COMPANYVERSIONS and mapping
    /// into TelemetryItemsSumModel.
    /// </summary>
    public async Task<ResultModel<List<TelemetryItemsSumModel>>> Versions()
    {
        ResultModel<List<TelemetryItemsSumModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<List<TelemetryItemsSumAPIModel>> tmp_result = await VersionsAPI();

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní údajov o verziách. '{tmp_result.description}'");
                return excResult;
            }

            // Null data is an error here too, so callers can rely on a non-null list whenever
            // Result is true.
            if (tmp_result.data == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní údajov o verziách. '{tmp_result.description}'");
                return excResult;
            }

            excResult.data = [];

            foreach (TelemetryItemsSumAPIModel con_Item in tmp_result.data)
            {
                try
                {
                    excResult.data.Add(new()
                    {
                        ValueGroupBy = con_Item.ValueGroupBy,
                        ValueStr = con_Item.ValueStr,
                        Summary = con_Item.Summary
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní údajov o verziách. '{ex.Message}'");
                }
            }

            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<List<TelemetryItemsSumModel>>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní údajov o verziách. '{ex.Message}'")
            };
        }

        return excResult;
    }
    
    /// <summary>
    /// Returns the company total as a plain int; the value is copied over only after both checks
    /// pass.
    /// </summary>
    public async Task<ResultModel<int>> CompanyCount()
    {
        ResultModel<int> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<int> tmp_result = await CompanyCountAPI();

            // When CompanyCountAPI catches an exception it returns data as default(int), which is
            // 0; this flag check runs first, so that 0 is never reported as a real count.
            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu firiem. '{tmp_result.description}'");
                return excResult;
            }

            // A reply with result true but a negative count is still treated as a failure; zero
            // companies is a valid count.
            if (tmp_result.data < 0)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu firiem. '{tmp_result.description}'");
                return excResult;
            }

            // Both the flag and the value are set only on the success path; on any early return
            // data keeps its default of 0, so callers must check Result before reading it.
            excResult.ExaException.Result = true;
            excResult.data = tmp_result.data;
        }
        catch (Exception ex)
        {
            return new ResultModel<int>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní počtu firiem. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Returns per-day company counts for the last u_Days days; the number is passed on unchanged
    /// with no range check, so for example 7 becomes DaysCount = 7 in the request body.
    /// </summary>
    public async Task<ResultModel<List<CompanyCountByDaysModel>>> CompanyCountByDays(int u_Days)
    {
        ResultModel<List<CompanyCountByDaysModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<List<CompanyCountByDaysAPIModel>> tmp_result = await CompanyCountByDaysAPI(u_Days);

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu firiem za posledných x dní. '{tmp_result.description}'");
                return excResult;
            }

            // A null list under a true flag is reported as an error instead of an empty result.
            if (tmp_result.data == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu firiem za posledných x dní. '{tmp_result.description}'");
                return excResult;
            }

            excResult.data = [];

            // Each entry carries a HeaderDate and a CompanyCount; entries that throw while being
            // copied are logged and skipped.
            foreach (CompanyCountByDaysAPIModel con_Item in tmp_result.data)
            {
                try
                {
                    excResult.data.Add(new()
                    {
                        CompanyCount = con_Item.CompanyCount,
                        HeaderDate = con_Item.HeaderDate

                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní počtu firiem za posledných x dní. '{ex.Message}'");
                }
            }

            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<List<CompanyCountByDaysModel>>()
            {
                ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu firiem za posledných x dní. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Same request and response models as CompanyCountByDays; only the endpoint differs,
    /// CONST_COMPANYTOTALCOUNTBYDAYS instead of CONST_COMPANYCOUNTBYDAYS.
    /// </summary>
    public async Task<ResultModel<List<CompanyCountByDaysModel>>> CompanyTotalCountByDays(int u_Days)
    {
        ResultModel<List<CompanyCountByDaysModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<List<CompanyCountByDaysAPIModel>> tmp_result = await CompanyTotalCountByDaysAPI(u_Days);

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní celkového počtu firiem za posledných x dní. '{tmp_result.description}'");
                return excResult;
            }

            if (tmp_result.data == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní celkového počtu firiem za posledných x dní. '{tmp_result.description}'");
                return excResult;
            }

            excResult.data = [];

            // The server's rows are copied unchanged and in order; this method does not accumulate
            // or sum anything itself.
            foreach (CompanyCountByDaysAPIModel con_Item in tmp_result.data)
            {
                try
                {
                    excResult.data.Add(new()
                    {
                        CompanyCount = con_Item.CompanyCount,
                        HeaderDate = con_Item.HeaderDate

                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní celkového počtu firiem za posledných x dní. '{ex.Message}'");
                }
            }

            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<List<CompanyCountByDaysModel>>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní celkového počtu firiem za posledných x dní. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Lists, per company, the computer count, identification number, name and DBGUIDCount as
    /// returned by the server.
    /// </summary>
    public async Task<ResultModel<List<CompanyComputersModel>>> CompanyComputers()
    {
        ResultModel<List<CompanyComputersModel>> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<List<CompanyComputersAPIModel>> tmp_result = await CompanyComputersAPI();

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu počítačov firiem. '{tmp_result.description}'");
                return excResult;
            }

            // A missing list is an error even when the server reported success.
            if (tmp_result.data == null)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu počítačov firiem. '{tmp_result.description}'");
                return excResult;
            }

            excResult.data = [];

            foreach (CompanyComputersAPIModel con_Item in tmp_result.data)
            {
                try
                {
                    excResult.data.Add(new()
                    {
                        ComputerCount = con_Item.ComputerCount,
                        IdentificationNumber = con_Item.IdentificationNumber,
                        CompanyName = con_Item.CompanyName,
                        DBGUIDCount = con_Item.DBGUIDCount

                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Chyba pri načítaní počtu počítačov firiem. '{ex.Message}'");
                }
            }

            excResult.ExaException.Result = true;
        }
        catch (Exception ex)
        {
            return new ResultModel<List<CompanyComputersModel>>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní počtu počítačov firiem. '{ex.Message}'")
            };
        }

        return excResult;
    }

    /// <summary>
    /// Returns the overall computer count; the structure matches CompanyCount, including the
    /// negative-value check below.
    /// </summary>
    public async Task<ResultModel<int>> ComputersCount()
    {
        ResultModel<int> excResult = new() { ExaException = ExaException.GetDefault() };

        try
        {
            ResultAPIModel<int> tmp_result = await ComputersCountAPI();

            if (!tmp_result.result)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu počítačov. '{tmp_result.description}'");
                return excResult;
            }

            // As in CompanyCount, a negative count is reported as an error, not as data, and the
            // server's description is reused as the message even though the server reported
            // success.
            if (tmp_result.data < 0)
            {
                excResult.ExaException = ExaException.Get(
                    $"Chyba pri načítaní počtu počítačov. '{tmp_result.description}'");
                return excResult;
            }

            // Result and data are set together only here; an early return leaves data at 0.
            excResult.ExaException.Result = true;
            excResult.data = tmp_result.data;
        }
        catch (Exception ex)
        {
            return new ResultModel<int>()
            {
                ExaException = ExaException.Get($"Chyba pri načítaní počtu počítačov. '{ex.Message}'")
            };
        }

        return excResult;
    }
    
    /// <summary>
    /// Every private helper follows this pattern: send the request and return the client's
    /// ResultAPIModel unchanged, or, if anything throws, return result false with a description
    /// that starts with the helper's name so the public method can embed it.
    /// </summary>
    private async Task<ResultAPIModel<List<CompanyAPIModel>>> FindCompanyAPI(FindCompanyRequestAPIModel u_FindCompanyRequestAPIModel)
    {
        try
        {
            // Arguments in order are a label text, the relative endpoint, the request body, and
            // the token taken from the client on each call.
            return await _TelemetryClient.PostAsync<List<CompanyAPIModel>>(
                    "Vyhľadanie firmy.", CONST_FINDCOMPANY, u_FindCompanyRequestAPIModel, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<CompanyAPIModel>>()
            {
                result = false,
                description = $"FindCompanyAPI error: {ex.Message}"
            };
        }
    }

    /// <summary>
    /// Posts the CompanyDBGUID request for the company detail endpoint; failures come back as a
    /// result with result false and data left unset.
    /// </summary>
    private async Task<ResultAPIModel<CompanyDetailAPIModel>> CompanyDetailAPI(CompanyDetailRequestAPIModel u_CompanyDetailRequestAPI)
    {
        try
        {
            return await _TelemetryClient.PostAsync<CompanyDetailAPIModel>(
                    "Načítanie údajov firmy.", CONST_COMPANYDETAIL, u_CompanyDetailRequestAPI, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<CompanyDetailAPIModel>()
            {
                result = false,
                description = $"CompanyDetailAPI error: {ex.Message}"
            };
        }
    }
    
    /// <summary>
    /// GET with no body; only the label, the endpoint and the token are passed.
    /// </summary>
    private async Task<ResultAPIModel<List<TelemetryItemsSumAPIModel>>> DevicesDetailAPI()
    {
        try
        {
            return await _TelemetryClient.GetAsync<List<TelemetryItemsSumAPIModel>>(
                    "Načítanie údajov zariadení.", CONST_DEVICESDETAIL, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<TelemetryItemsSumAPIModel>>()
            {
                result = false,
                description = $"DevicesDetailAPI error: {ex.Message}"
            };
        }
    }
    /// <summary>
    /// Identical to DevicesDetailAPI apart from the endpoint, the label and the error prefix.
    /// </summary>
    private async Task<ResultAPIModel<List<TelemetryItemsSumAPIModel>>> WebServicesSummaryAPI()
    {
        try
        {
            return await _TelemetryClient.GetAsync<List<TelemetryItemsSumAPIModel>>(
                    "Načítanie sumarizačných údajov webových služieb.", CONST_WEBSERVICESUMMARY, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<TelemetryItemsSumAPIModel>>()
            {
                result = false,
                description = $"WebServicesSummaryAPI error: {ex.Message}"
            };
        } 
    }

    /// <summary>
    /// Reads the versions summary from CONST_COMPANYVERSIONS; the error description prefix here is
    /// "VersionsAPI".
    /// </summary>
    private async Task<ResultAPIModel<List<TelemetryItemsSumAPIModel>>> VersionsAPI()
    {
        try
        {
            return await _TelemetryClient.GetAsync<List<TelemetryItemsSumAPIModel>>(
                    "Načítanie údajov o verziách.", CONST_COMPANYVERSIONS, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<TelemetryItemsSumAPIModel>>()
            {
                result = false,
                description = $"VersionsAPI error: {ex.Message}"
            };
        }
    }
    
    /// <summary>
    /// Deserialises the reply straight to int; on an exception the returned model has result false
    /// and data 0.
    /// </summary>
    private async Task<ResultAPIModel<int>> CompanyCountAPI()
    {
        try
        {
            return await _TelemetryClient.GetAsync<int>(
                    "Načítanie počtu firiem.", CONST_COMPANYCOUNT, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<int>()
            {
                result = false,
                description = $"CompanyCountAPI error: {ex.Message}"
            };
        }
    }
    /// <summary>
    /// The request model is built inside the try, so any exception while building it is also caught
    /// and returned as a failed result.
    /// </summary>
    private async Task<ResultAPIModel<List<CompanyCountByDaysAPIModel>>> CompanyCountByDaysAPI(int u_Days)
    {
        try
        {
            CompanyCountByDaysRequestAPIModel tmp_CompanyCountByDaysRequestAPIModel = new()
            {
                DaysCount = u_Days
            };

            return await _TelemetryClient.PostAsync<List<CompanyCountByDaysAPIModel>>(
                    "Načítanie počtu firiem za posledných x dní.", CONST_COMPANYCOUNTBYDAYS, tmp_CompanyCountByDaysRequestAPIModel, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<CompanyCountByDaysAPIModel>>()
            {
                result = false,
                description = $"CompanyCountByDaysAPI error: {ex.Message}"
            };
        }
    }

    /// <summary>
    /// Builds the same DaysCount request as CompanyCountByDaysAPI but posts it to the total-count
    /// endpoint; its error prefix reads "TotalCompanyCountByDaysAPI".
    /// </summary>
    private async Task<ResultAPIModel<List<CompanyCountByDaysAPIModel>>> CompanyTotalCountByDaysAPI(int u_Days)
    {
        try
        {
            CompanyCountByDaysRequestAPIModel tmp_CompanyCountByDaysRequestAPIModel = new()
            {
                DaysCount = u_Days
            };

            return await _TelemetryClient.PostAsync<List<CompanyCountByDaysAPIModel>>(
                    "Načítanie celkového počtu firiem za posledných x dní.", CONST_COMPANYTOTALCOUNTBYDAYS, tmp_CompanyCountByDaysRequestAPIModel, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<CompanyCountByDaysAPIModel>>()
            {
                result = false,
                description = $"TotalCompanyCountByDaysAPI error: {ex.Message}"
            };
        }
    }

    /// <summary>
    /// GET returning the per-company computer list; exceptions become a failed result whose data is
    /// not set.
    /// </summary>
    private async Task<ResultAPIModel<List<CompanyComputersAPIModel>>> CompanyComputersAPI()
    {
        try
        {
            return await _TelemetryClient.GetAsync<List<CompanyComputersAPIModel>>(
                    "Načítanie počtu počítačov vo firmách.", CONST_COMPANYCOMPUTERS, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<List<CompanyComputersAPIModel>>()
            {
                result = false,
                description = $"CompanyComputersAPI error: {ex.Message}"
            };
        }
    }

    /// <summary>
    /// Works like CompanyCountAPI against the computers count endpoint; a caught exception yields
    /// result false and data 0.
    /// </summary>
    private async Task<ResultAPIModel<int>> ComputersCountAPI()
    {
        try
        {
            return await _TelemetryClient.GetAsync<int>(
                    "Načítanie počtu počítačov.", CONST_COMPUTERSCOUNT, _TelemetryClient.JWTToken);
        }
        catch (Exception ex)
        {
            return new ResultAPIModel<int>()
            {
                result = false,
                description = $"ComputersCountAPI error: {ex.Message}"
            };
        }
    }
}

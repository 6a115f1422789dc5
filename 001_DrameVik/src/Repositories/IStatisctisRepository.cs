/*
 * Declares four parameterless statistics queries that return coverage, customer objective,
 * customer coverage and coverage-by-category lists.
 */
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface IStatisctisRepository
    {

        List<StatiscticEntryModel> GetCoverageData();
        List<StatiscticEntryModel> GetCustomerObjective();
        List<CoberturaClientes> GetCoberturaClienteData();
        List<CoberturaByCategoria> GetCoberturaByCategoriaData();
    }


}

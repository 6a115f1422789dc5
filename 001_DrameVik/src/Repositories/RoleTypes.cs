namespace DrameVik.Repositories
{
    /// <summary>
    /// Catalogue roles the event list reads per customer type: the type catalogue (…_TYPE) and the
    /// second classification (pharmacy economic activity, institution line, distributor
    /// arrangement, doctor marketing value).
    /// </summary>
    public static class RoleTypes
    {
        public const string PHAR_TYPE = Constants.CAT_TIPOFARMACIA;
        public const string ECON_ACTV = Constants.CAT_SUBTIPOFARMACIA;
        public const string INST_TYPE = Constants.CAT_TIPOHOSPITAL;
        public const string LGIC_ACTV = Constants.CAT_SUBTIPOHOSPITAL;
        public const string CORP_TYPE = Constants.CAT_TIPODISTRIBUIDOR;
        public const string LVNG_ARNG = Constants.CAT_SUBTIPODISTRIBUIDOR;
        public const string ESPL_TYPE = Constants.CAT_ESPECIALIDAD;
        public const string MRKP_VALU = Constants.CAT_MARKETING;
    }
}

/*
 * Sets up the Entity Framework 6 context for the Prendario model. It connects to the database
 * named by a value read through ObtieneParametros, exposes one DbSet per table, and in
 * OnModelCreating fixes column types and how the entities relate. The constructor sets three
 * behaviours before any query runs: no proxies, so no lazy loading in practice, and no database
 * initializer, so the schema must already exist. OnModelCreating builds one model that every later
 * instance shares, so its settings govern all queries and saves. Most required relationships here
 * have cascade delete turned off, so child rows must be deleted before their parent.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using Ultimus.Utilitarios;

namespace ZENVEFEN.Zenrolix.PrendarioModel.Prendario
{
    /// <summary>
    /// An instance tracks the entities it loads until it is disposed. EF6 contexts are not meant
    /// for use from several threads at once, so each unit of work should create and dispose its own
    /// PrendarioContext.
    /// </summary>
    public class PrendarioContext : DbContext
    {
        /// <summary>
        /// The argument goes to DbContext's string constructor, which accepts either a connection
        /// string or the name of one in configuration. It is whatever
        /// ObtieneParametros.GetValueKeyRegedit returns for "BPMPRENDARIO" with true as its second
        /// argument. A new ObtieneParametros is created for every context, so this lookup runs on
        /// each construction.
        /// </summary>
        public PrendarioContext()
            : base(new ObtieneParametros().GetValueKeyRegedit("BPMPRENDARIO", true))
        {
            // With proxy creation off, queries return instances of the entity classes themselves
            // rather than generated subclasses. EF therefore finds changes by comparing snapshots
            // when SaveChanges or DetectChanges runs, not as each property is set.
            this.Configuration.ProxyCreationEnabled = false;
            // This flag has no effect while proxies are off, because EF6 lazy loading works
            // through proxies. A navigation such as Cliente.DireccionCliente is filled only by
            // Include, an explicit Load, or fix-up with entities this context already tracks;
            // otherwise it stays unloaded. Turning proxies back on would make navigation access
            // start issuing queries.
            this.Configuration.LazyLoadingEnabled = true;
            // Passing null removes the initializer for this context type. EF then neither creates
            // the database nor checks that the model matches it, so a table or column that differs
            // from the mapping shows up as a database error when a query or SaveChanges runs. The
            // setting is static for the type and is set again on every construction. It takes
            // effect because EF initializes on first use, which comes after this line.
            Database.SetInitializer<PrendarioContext>(null);
        }

        /// <summary>
        /// Catalog and parameter tables. DbContext assigns every public DbSet property that has a
        /// setter when an instance is created, so no code here fills them. Because they are
        /// virtual, a subclass or test double can replace them. Each listed type enters the model
        /// together with the types reachable through its navigation properties.
        /// </summary>
        public virtual DbSet<AgenciaVehiculo> AgenciaVehiculo { get; set; }
        public virtual DbSet<AgenteSeguro> AgenteSeguro { get; set; }
        public virtual DbSet<AnnoVehiculo> AnnoVehiculo { get; set; }
        public virtual DbSet<Aseguradora> Aseguradora { get; set; }
        public virtual DbSet<Campanna> Campanna { get; set; }
        public virtual DbSet<Canton> Canton { get; set; }
        public virtual DbSet<CapacidadPago> CapacidadPago { get; set; }
        public virtual DbSet<CarroceriaVehiculo> CarroceriaVehiculo { get; set; }
        public virtual DbSet<CategoriaVehiculo> CategoriaVehiculo { get; set; }
        public virtual DbSet<ComportamientoPagoHistorico> ComportamientoPagoHistorico { get; set; }
        public virtual DbSet<CondicionesFormalizacion> CondicionesFormalizacion { get; set; }
        public virtual DbSet<CondicionVivienda> CondicionVivienda { get; set; }
        public virtual DbSet<CorreoAgencia> CorreoAgencia { get; set; }
        public virtual DbSet<CuentaAgencia> CuentaAgencia { get; set; }
        public virtual DbSet<Decision> Decision { get; set; }
        public virtual DbSet<DevaluacionEsperada> DevaluacionEsperada { get; set; }
        public virtual DbSet<Distrito> Distrito { get; set; }
        public virtual DbSet<EPReglas> EPReglas { get; set; }
        public virtual DbSet<EstadoCivil> EstadoCivil { get; set; }
        public virtual DbSet<EstiloVehiculo> EstiloVehiculo { get; set; }
        public virtual DbSet<EstratoSocial> EstratoSocial { get; set; }
        public virtual DbSet<Etapas> Etapas { get; set; }
        public virtual DbSet<Excepciones> Excepciones { get; set; }
        public virtual DbSet<ExperienciaNegocio> ExperienciaNegocio { get; set; }
        public virtual DbSet<FormaPago> FormaPago { get; set; }
        public virtual DbSet<Genero> Genero { get; set; }
        public virtual DbSet<IncrementoTasa> IncrementoTasa { get; set; }
        public virtual DbSet<IngresoRequerido> IngresoRequerido { get; set; }
        public virtual DbSet<MantenimientoCatalogos> MantenimientoCatalogos { get; set; }
        public virtual DbSet<MarcaVehiculo> MarcaVehiculo { get; set; }
        public virtual DbSet<Moneda> Moneda { get; set; }
        public virtual DbSet<Morosidad> Morosidad { get; set; }
        public virtual DbSet<Motivo> Motivo { get; set; }
        public virtual DbSet<MotivoRechazo> MotivoRechazo { get; set; }
        public virtual DbSet<Nacionalidad> Nacionalidad { get; set; }
        public virtual DbSet<NivelEducacion> NivelEducacion { get; set; }
        public virtual DbSet<NivelSocioEconomico> NivelSocioEconomico { get; set; }
        public virtual DbSet<ParamCalculoNCP> ParamCalculoNCP { get; set; }
        public virtual DbSet<ParamCalculoSeguro> ParamCalculoSeguro { get; set; }
        public virtual DbSet<ParamDeduccionFormalizaPrenda> ParamDeduccionFormalizaPrenda { get; set; }
        public virtual DbSet<ParamDeduccionFormalizaPrendaTimbre> ParamDeduccionFormalizaPrendaTimbre { get; set; }
        public virtual DbSet<ParamMaximoEndeudamientoNCP> ParamMaximoEndeudamientoNCP { get; set; }
        public virtual DbSet<PeriodoCredito> PeriodoCredito { get; set; }
        public virtual DbSet<PeriodoGracia> PeriodoGracia { get; set; }
        public virtual DbSet<PeriodoReajuste> PeriodoReajuste { get; set; }
        public virtual DbSet<Procesos> Procesos { get; set; }
        public virtual DbSet<Profesion> Profesion { get; set; }
        public virtual DbSet<PropositoCredito> PropositoCredito { get; set; }
        public virtual DbSet<Provincia> Provincia { get; set; }
        public virtual DbSet<PuestoActual> PuestoActual { get; set; }
        public virtual DbSet<Recomendacion> Recomendacion { get; set; }
        public virtual DbSet<RubroSeguro> RubroSeguro { get; set; }
        public virtual DbSet<SubAgenciaVehiculo> SubAgenciaVehiculo { get; set; }
        public virtual DbSet<SubRubroSeguro> SubRubroSeguro { get; set; }
        public virtual DbSet<Sucursal> Sucursal { get; set; }
        public virtual DbSet<TipoCliente> TipoCliente { get; set; }
        public virtual DbSet<TipoCombustible> TipoCombustible { get; set; }
        public virtual DbSet<TipoCuenta> TipoCuenta { get; set; }
        public virtual DbSet<TipoDireccion> TipoDireccion { get; set; }
        public virtual DbSet<TipoEmail> TipoEmail { get; set; }
        public virtual DbSet<TipoEmpleador> TipoEmpleador { get; set; }
        public virtual DbSet<TipoEnvioCuenta> TipoEnvioCuenta { get; set; }
        public virtual DbSet<TipoFormaDesembolso> TipoFormaDesembolso { get; set; }
        public virtual DbSet<TipoFuenteIngreso> TipoFuenteIngreso { get; set; }
        public virtual DbSet<TipoFuncionalidadCuenta> TipoFuncionalidadCuenta { get; set; }
        public virtual DbSet<TipoGracia> TipoGracia { get; set; }
        public virtual DbSet<TipoIdentificacion> TipoIdentificacion { get; set; }
        public virtual DbSet<TipoMotivo> TipoMotivo { get; set; }
        public virtual DbSet<TipoRubroSeguro> TipoRubroSeguro { get; set; }
        public virtual DbSet<TipoSolicitante> TipoSolicitante { get; set; }
        public virtual DbSet<TipoTasa> TipoTasa { get; set; }
        public virtual DbSet<TipoTasaReferencia> TipoTasaReferencia { get; set; }
        public virtual DbSet<TipoTelefono> TipoTelefono { get; set; }
        public virtual DbSet<TipoTraccion> TipoTraccion { get; set; }
        public virtual DbSet<TipoTransmision> TipoTransmision { get; set; }
        public virtual DbSet<TipoVehiculo> TipoVehiculo { get; set; }
        public virtual DbSet<UsoVehiculo> UsoVehiculo { get; set; }

        /// <summary>
        /// Cotizacion is the principal of EjecutivoCotizacion and EscenarioCuotaCotizacion through
        /// shared keys. It is also the principal of SegurosCotizacion and SegurosCotizacionDesglose
        /// through required, non-cascading keys, all configured in OnModelCreating.
        /// </summary>
        public virtual DbSet<CondicionesTasaCotizacion> CondicionesTasaCotizacion { get; set; }
        public virtual DbSet<Cotizacion> Cotizacion { get; set; }
        public virtual DbSet<EjecutivoCotizacion> EjecutivoCotizacion { get; set; }
        public virtual DbSet<EscenarioCuotaCotizacion> EscenarioCuotaCotizacion { get; set; }
        public virtual DbSet<ProgramaCrediticio> ProgramaCrediticio { get; set; }
        public virtual DbSet<ProgramaCrediticioCondiciones> ProgramaCrediticioCondiciones { get; set; }
        public virtual DbSet<ProgramaCrediticioCondicionesTasa> ProgramaCrediticioCondicionesTasa { get; set; }
        public virtual DbSet<SegurosCotizacion> SegurosCotizacion { get; set; }
        public virtual DbSet<SegurosCotizacionDesglose> SegurosCotizacionDesglose { get; set; }

        /// <summary>
        /// Cliente and Solicitud are the two principals that most of the analysis rows below depend
        /// on. Each holds its dependents through a required key that does not cascade.
        /// </summary>
        public virtual DbSet<Cliente> Cliente { get; set; }
        public virtual DbSet<CondicionesFormalizacionSolicitud> CondicionesFormalizacionSolicitud { get; set; }
        public virtual DbSet<DireccionCliente> DireccionCliente { get; set; }
        public virtual DbSet<EmailCliente> EmailCliente { get; set; }
        public virtual DbSet<HistorialDecision> HistorialDecision { get; set; }
        public virtual DbSet<InformacionIngresosCliente> InformacionIngresosCliente { get; set; }
        public virtual DbSet<InformacionLaboralCliente> InformacionLaboralCliente { get; set; }
        public virtual DbSet<MotivoSolicitud> MotivoSolicitud { get; set; }
        public virtual DbSet<Solicitante> Solicitante { get; set; }
        public virtual DbSet<Solicitud> Solicitud { get; set; }
        public virtual DbSet<TelefonoCliente> TelefonoCliente { get; set; }

        /// <summary>
        /// Seven of these types (AnalisisEstabilidad, DataScoring, DataScoringDetalle, the three
        /// Posicion sets and SensibilizacionSolicitud) require both a Cliente and a Solicitud. The
        /// rest get no relationship configuration in OnModelCreating.
        /// </summary>
        public virtual DbSet<AnalisisEstabilidad> AnalisisEstabilidad { get; set; }
        public virtual DbSet<BeneficiarioSeguro> BeneficiarioSeguro { get; set; }
        public virtual DbSet<CuentasInternas> CuentasInternas { get; set; }
        public virtual DbSet<DataFaseII> DataFaseII { get; set; }
        public virtual DbSet<DataScoring> DataScoring { get; set; }
        public virtual DbSet<DataScoringDetalle> DataScoringDetalle { get; set; }
        public virtual DbSet<DatosAprobacion> DatosAprobacion { get; set; }
        public virtual DbSet<Documentos> Documentos { get; set; }
        public virtual DbSet<DocumentosPorSolicitud> DocumentosPorSolicitud { get; set; }
        public virtual DbSet<DocumentosPorTipo> DocumentosPorTipo { get; set; }
        public virtual DbSet<EPResultadoCIC> EPResultadoCIC { get; set; }
        public virtual DbSet<FormaDesembolso> FormaDesembolso { get; set; }
        public virtual DbSet<Garantia> Garantia { get; set; }
        public virtual DbSet<PosicionActivos> PosicionActivos { get; set; }
        public virtual DbSet<PosicionPasivos> PosicionPasivos { get; set; }
        public virtual DbSet<PosicionTarjetas> PosicionTarjetas { get; set; }
        public virtual DbSet<RolUsuario> RolUsuario { get; set; }
        public virtual DbSet<SensibilizacionOperacion> SensibilizacionOperacion { get; set; }
        public virtual DbSet<SensibilizacionResumen> SensibilizacionResumen { get; set; }
        public virtual DbSet<SensibilizacionSolicitud> SensibilizacionSolicitud { get; set; }
        public virtual DbSet<SituacionActual> SituacionActual { get; set; }
        public virtual DbSet<SituacionFinal> SituacionFinal { get; set; }
        public virtual DbSet<SituacionHistorica> SituacionHistorica { get; set; }

        /// <summary>
        /// Each DecisionPorEtapa requires a Decision, as set in the Decision mapping.
        /// CategoriaRiesgo holds fixed-length codes with the same shape as columns on Cliente.
        /// </summary>
        public virtual DbSet<CategoriaRiesgo> CategoriaRiesgo { get; set; }
        public virtual DbSet<DecisionPorEtapa> DecisionPorEtapa { get; set; }

        /// <summary>
        /// EF6 calls this once per context type per application domain and caches the resulting
        /// model, so every PrendarioContext shares it and a change here applies only after a
        /// restart. Fluent settings made here take precedence over data annotations on the entity
        /// classes. Calls on the same property add up to one configuration, so their order matters
        /// only when the same setting is given twice.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Across this method, IsUnicode(false) maps a string to varchar, which holds only the
            // characters of the database code page. Text outside it, such as many non-Latin
            // scripts, is not preserved. Query parameters are also sent as varchar, so changing
            // the setting alters the parameter type SQL Server sees for these columns.
            // The database is SQLite, whose provider has no money or xml store types: those columns
            // are mapped as decimal and text here, which wins over their [Column(TypeName)].
            modelBuilder.Entity<Cliente>().Property(e => e.CICDeudasRefinanciar).HasColumnType("nvarchar");
            // Sets the store type name for MinIngresoNeto. The HasPrecision(19, 4) call further
            // down configures the same property, so the column ends up described as decimal with
            // precision 19 and scale 4.
            modelBuilder.Entity<ParamMaximoEndeudamientoNCP>().Property(e => e.MinIngresoNeto).HasColumnType("decimal");
            // MaxIngresoNeto is paired the same way: the type name is set here and precision and
            // scale in the later HasPrecision call. Both bounds share one decimal shape, so
            // comparing them loses no digits.
            modelBuilder.Entity<ParamMaximoEndeudamientoNCP>().Property(e => e.MaxIngresoNeto).HasColumnType("decimal");

            // Descripcion is configured entity by entity. A catalog whose Descripcion is not
            // listed in this method keeps the conventional Unicode string type, so a new catalog
            // needs its own line here.
            modelBuilder.Entity<AgenciaVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // NombreCompleto, Email, Telefono and Direccion on AgenteSeguro are all
            // variable-length non-Unicode strings. No relationship for AgenteSeguro is configured
            // in this method.
            modelBuilder.Entity<AgenteSeguro>()
                .Property(e => e.NombreCompleto)
                .IsUnicode(false);

            modelBuilder.Entity<AgenteSeguro>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<AgenteSeguro>()
                .Property(e => e.Telefono)
                .IsUnicode(false);

            modelBuilder.Entity<AgenteSeguro>()
                .Property(e => e.Direccion)
                .IsUnicode(false);

            modelBuilder.Entity<AnnoVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Every ProgramaCrediticioCondiciones row must point at an AnnoVehiculo, because
            // WithRequired makes the key non-nullable. Cascade delete, which EF enables by
            // convention for required one-to-many links, is switched off here. When an
            // AnnoVehiculo with tracked conditions is deleted, EF leaves those rows in place and
            // SaveChanges fails; a foreign key in the database, if present, rejects the delete as
            // well. The dependents must be deleted or re-pointed first.
            modelBuilder.Entity<AnnoVehiculo>()
                .HasMany(e => e.ProgramaCrediticioCondiciones)
                .WithRequired(e => e.AnnoVehiculo)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Aseguradora>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Each RubroSeguro requires an Aseguradora and, through the TipoRubroSeguro mapping
            // below, a TipoRubroSeguro too. Both keys must be valid before a RubroSeguro is saved,
            // and neither parent cascades its delete.
            modelBuilder.Entity<Aseguradora>()
                .HasMany(e => e.RubroSeguro)
                .WithRequired(e => e.Aseguradora)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Campanna>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Campanna is one of five required, non-cascading parents of
            // ProgramaCrediticioCondiciones configured in this method. The others are
            // AnnoVehiculo, Moneda, TipoVehiculo and ProgramaCrediticio.
            modelBuilder.Entity<Campanna>()
                .HasMany(e => e.ProgramaCrediticioCondiciones)
                .WithRequired(e => e.Campanna)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Canton>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // With the Provincia mapping, this forms a chain from Provincia to Canton to Distrito.
            // Each step is required and none cascades, so deletion runs bottom-up: a Canton goes
            // after its Distrito rows, and a Provincia after its Canton rows.
            modelBuilder.Entity<Canton>()
                .HasMany(e => e.Distrito)
                .WithRequired(e => e.Canton)
                .WillCascadeOnDelete(false);

            // IsFixedLength gives the column a fixed-length type, which pads shorter values with
            // trailing spaces. If the width were 3, a code written as "A" would load as "A"
            // followed by two spaces. Comparisons made in C# after loading must trim the value or
            // use the padded form.
            modelBuilder.Entity<CapacidadPago>()
                .Property(e => e.IdCapacidadPago)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<CapacidadPago>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<CarroceriaVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // IdComportamientoPagoHistorico has this same fixed-length, non-Unicode shape here, on
            // Cliente and on CategoriaRiesgo. Keeping all three identical means matching values
            // compare with the same type and padding.
            modelBuilder.Entity<ComportamientoPagoHistorico>()
                .Property(e => e.IdComportamientoPagoHistorico)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<ComportamientoPagoHistorico>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<CondicionesFormalizacion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // CondicionesFormalizacionSolicitud requires both a CondicionesFormalizacion and a
            // Solicitud (see the Solicitud mapping). Removing either parent requires removing
            // these link rows first.
            modelBuilder.Entity<CondicionesFormalizacion>()
                .HasMany(e => e.CondicionesFormalizacionSolicitud)
                .WithRequired(e => e.CondicionesFormalizacion)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<CondicionVivienda>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<CorreoAgencia>()
                .Property(e => e.Email)
                .IsUnicode(false);

            // NumCuenta is variable-length non-Unicode, so account numbers are stored as written,
            // without padding.
            modelBuilder.Entity<CuentaAgencia>()
                .Property(e => e.NumCuenta)
                .IsUnicode(false);

            // TipoCuenta is fixed-length, but unlike the fixed-length codes around it,
            // IsUnicode(false) is not applied, so it keeps the conventional Unicode setting.
            // Shorter values are still padded to the declared length.
            modelBuilder.Entity<CuentaAgencia>()
                .Property(e => e.TipoCuenta)
                .IsFixedLength();

            // Each DecisionPorEtapa requires a Decision. With cascade off, a Decision still
            // referenced from DecisionPorEtapa must have those rows removed before it can be
            // deleted.
            modelBuilder.Entity<Decision>()
                .HasMany(e => e.DecisionPorEtapa)
                .WithRequired(e => e.Decision)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<DevaluacionEsperada>()
                .Property(e => e.de_proceso)
                .IsUnicode(false);

            modelBuilder.Entity<Distrito>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // DireccionCliente points at Distrito through a two-part key, which shows that
            // Distrito's primary key has two columns. EF pairs the anonymous type's members with
            // that key in key order, so IdDistrito must match the first key column and IdCanton
            // the second; swapping them would join on mismatched columns. The link is optional:
            // when these values are null the address has no district, and deleting a Distrito
            // makes EF set these keys to null on addresses it has loaded.
            modelBuilder.Entity<Distrito>()
                .HasMany(e => e.DireccionCliente)
                .WithOptional(e => e.Distrito)
                .HasForeignKey(e => new { e.IdDistrito, e.IdCanton });

            // EPReglas holds all seven of its configured fields as strings, re_valor_eval among
            // them. Any numeric or date use of an evaluated value must convert it in code.
            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_codvariable)
                .IsUnicode(false);

            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_operador)
                .IsUnicode(false);

            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_valor_eval)
                .IsUnicode(false);

            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_tipo_valor)
                .IsUnicode(false);

            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_proceso)
                .IsUnicode(false);

            modelBuilder.Entity<EPReglas>()
                .Property(e => e.re_mensaje)
                .IsUnicode(false);

            // IdEstadoCivil has the same fixed-length, non-Unicode shape on EstadoCivil and on
            // Cliente, so padded values match on both sides.
            modelBuilder.Entity<EstadoCivil>()
                .Property(e => e.IdEstadoCivil)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<EstadoCivil>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<EstiloVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // IdEstratoSocial has the same fixed-length code shape as
            // InformacionIngresosCliente.EstratoSocial, which is configured the same way further
            // down.
            modelBuilder.Entity<EstratoSocial>()
                .Property(e => e.IdEstratoSocial)
                .IsFixedLength()
                .IsUnicode(false);

            // HasPrecision(19, 4) describes decimal(19, 4): 19 digits in total, 4 after the point,
            // leaving 15 before it. The largest value that fits is 999999999999999.9999. A value
            // such as 1234.56789 cannot be stored exactly, because only four decimals are kept.
            modelBuilder.Entity<EstratoSocial>()
                .Property(e => e.LimiteInferior)
                .HasPrecision(19, 4);

            // LimiteSuperior has the same shape as LimiteInferior, so both bounds are held to four
            // decimals and compared at equal scale.
            modelBuilder.Entity<EstratoSocial>()
                .Property(e => e.LimiteSuperior)
                .HasPrecision(19, 4);

            // Each Etapas row requires a Procesos parent, configured under Procesos below.
            modelBuilder.Entity<Etapas>()
                .Property(e => e.DescripcionEtapa)
                .IsUnicode(false);

            modelBuilder.Entity<Excepciones>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<ExperienciaNegocio>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<FormaPago>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<Genero>()
                .Property(e => e.IdGenero)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Genero>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<IncrementoTasa>()
                .Property(e => e.it_co_tasa)
                .IsUnicode(false);

            modelBuilder.Entity<IncrementoTasa>()
                .Property(e => e.de_proceso)
                .IsUnicode(false);

            // IngresoRequerido.IdFuenteIngreso has the same fixed-length, non-Unicode shape as
            // TipoFuenteIngreso.IdFuenteIngreso. TipoFuenteIngreso is declared a required parent
            // of IngresoRequerido further down, so the two columns should be changed together.
            modelBuilder.Entity<IngresoRequerido>()
                .Property(e => e.IdFuenteIngreso)
                .IsFixedLength()
                .IsUnicode(false);

            // IngresoMinColones uses the same decimal(19, 4) shape as the other HasPrecision(19,
            // 4) columns, so 350000.5 is stored as 350000.5000.
            modelBuilder.Entity<IngresoRequerido>()
                .Property(e => e.IngresoMinColones)
                .HasPrecision(19, 4);

            // Catalogo and Vista are plain non-Unicode text. No relationship is configured for
            // MantenimientoCatalogos, so the model does not tie these values to any DbSet of this
            // context.
            modelBuilder.Entity<MantenimientoCatalogos>()
                .Property(e => e.Catalogo)
                .IsUnicode(false);

            modelBuilder.Entity<MantenimientoCatalogos>()
                .Property(e => e.Vista)
                .IsUnicode(false);

            modelBuilder.Entity<MarcaVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<Moneda>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Simbolo and Nemonico are fixed-length, so a value shorter than the column loads
            // padded with spaces and should be trimmed before display or comparison.
            modelBuilder.Entity<Moneda>()
                .Property(e => e.Simbolo)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Moneda>()
                .Property(e => e.Nemonico)
                .IsFixedLength()
                .IsUnicode(false);

            // Moneda is a required, non-cascading parent of IngresoRequerido,
            // ProgramaCrediticioCondiciones and TipoFormaDesembolso. A Moneda referenced by any of
            // them must keep its place until those rows are deleted or point at another Moneda.
            modelBuilder.Entity<Moneda>()
                .HasMany(e => e.IngresoRequerido)
                .WithRequired(e => e.Moneda)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Moneda>()
                .HasMany(e => e.ProgramaCrediticioCondiciones)
                .WithRequired(e => e.Moneda)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Moneda>()
                .HasMany(e => e.TipoFormaDesembolso)
                .WithRequired(e => e.Moneda)
                .WillCascadeOnDelete(false);

            // IdMorosidad has this fixed-length, non-Unicode shape on Morosidad, Cliente and
            // CategoriaRiesgo.
            modelBuilder.Entity<Morosidad>()
                .Property(e => e.IdMorosidad)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Morosidad>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<Motivo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<MotivoRechazo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<Nacionalidad>()
                .Property(e => e.Pais)
                .IsUnicode(false);

            // Abreviatura is fixed-length, so short abbreviations load with trailing spaces.
            modelBuilder.Entity<Nacionalidad>()
                .Property(e => e.Abreviatura)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Nacionalidad>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Cliente refers to Nacionalidad twice. This pair binds the Nacionalidad navigation
            // and the Cliente collection to the IdNacionalidad column. With two relationships
            // between the same two types, EF's conventions cannot tell which navigation belongs to
            // which column, so each is spelled out. Both links are optional, so either key may be
            // null.
            modelBuilder.Entity<Nacionalidad>()
                .HasMany(e => e.Cliente)
                .WithOptional(e => e.Nacionalidad)
                .HasForeignKey(e => e.IdNacionalidad);

            // The second link binds Nacionalidad1 and Cliente1 to IdPaisNacimiento. The two keys
            // are independent. A Cliente with IdNacionalidad = 5 and IdPaisNacimiento = 5 appears,
            // once loaded, in both Cliente and Cliente1 of that Nacionalidad row.
            modelBuilder.Entity<Nacionalidad>()
                .HasMany(e => e.Cliente1)
                .WithOptional(e => e.Nacionalidad1)
                .HasForeignKey(e => e.IdPaisNacimiento);

            modelBuilder.Entity<NivelEducacion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<NivelSocioEconomico>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // ParamCalculoNCP.IdCapacidadPago repeats the fixed-length code shape of
            // CapacidadPago.IdCapacidadPago, as do the IdCapacidadPago columns on Cliente and
            // CategoriaRiesgo.
            modelBuilder.Entity<ParamCalculoNCP>()
                .Property(e => e.IdCapacidadPago)
                .IsFixedLength()
                .IsUnicode(false);

            // ParamCalculoSeguro stores IdFuenteIngreso in the same fixed-length, non-Unicode
            // shape as TipoFuenteIngreso's key code. No relationship between them is configured
            // here.
            modelBuilder.Entity<ParamCalculoSeguro>()
                .Property(e => e.IdFuenteIngreso)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<ParamDeduccionFormalizaPrenda>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // TipoCalculo and Nemonico are fixed-length codes. When filtering loaded rows in C#,
            // trim them or compare against padded values.
            modelBuilder.Entity<ParamDeduccionFormalizaPrendaTimbre>()
                .Property(e => e.TipoCalculo)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<ParamDeduccionFormalizaPrendaTimbre>()
                .Property(e => e.Nemonico)
                .IsFixedLength()
                .IsUnicode(false);

            // This Proceso is variable-length non-Unicode. The Proceso columns on Solicitud,
            // SituacionActual and SituacionHistorica are fixed-length instead.
            modelBuilder.Entity<ParamMaximoEndeudamientoNCP>()
                .Property(e => e.Proceso)
                .IsUnicode(false);

            // Together with the HasColumnType("decimal") call at the top of this method, this
            // gives MinIngresoNeto the decimal(19, 4) shape. Removing either call changes the
            // column description EF expects.
            modelBuilder.Entity<ParamMaximoEndeudamientoNCP>()
                .Property(e => e.MinIngresoNeto)
                .HasPrecision(19, 4);

            // MaxIngresoNeto gets the same pairing, so both bounds carry four decimals, e.g.
            // 999999.9999.
            modelBuilder.Entity<ParamMaximoEndeudamientoNCP>()
                .Property(e => e.MaxIngresoNeto)
                .HasPrecision(19, 4);

            // IdPeriodoReajuste is fixed-length non-Unicode here and on CondicionesTasaCotizacion
            // and ProgramaCrediticioCondicionesTasa, so padded codes stay identical wherever they
            // are matched.
            modelBuilder.Entity<PeriodoReajuste>()
                .Property(e => e.IdPeriodoReajuste)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<PeriodoReajuste>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<Procesos>()
                .Property(e => e.NombreProceso)
                .IsUnicode(false);

            // Each Etapas row requires its Procesos parent. With cascade off, the Etapas rows must
            // be deleted before the Procesos row they belong to.
            modelBuilder.Entity<Procesos>()
                .HasMany(e => e.Etapas)
                .WithRequired(e => e.Procesos)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Profesion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<PropositoCredito>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // IdActividadEconomica, IdNaturalezaGasto, IdOrigenRecursos and IdDestino are
            // non-Unicode but, unlike most Id columns here, not fixed-length, so their values are
            // stored without padding.
            modelBuilder.Entity<PropositoCredito>()
                .Property(e => e.IdActividadEconomica)
                .IsUnicode(false);

            modelBuilder.Entity<PropositoCredito>()
                .Property(e => e.IdNaturalezaGasto)
                .IsUnicode(false);

            modelBuilder.Entity<PropositoCredito>()
                .Property(e => e.IdOrigenRecursos)
                .IsUnicode(false);

            modelBuilder.Entity<PropositoCredito>()
                .Property(e => e.IdDestino)
                .IsUnicode(false);

            modelBuilder.Entity<Provincia>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // At the top of the Provincia, Canton, Distrito chain, each Canton requires its
            // Provincia, and deleting a Provincia does not cascade to its Canton rows.
            modelBuilder.Entity<Provincia>()
                .HasMany(e => e.Canton)
                .WithRequired(e => e.Provincia)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<PuestoActual>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<Recomendacion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // RubroSeguro has two required parents, Aseguradora and TipoRubroSeguro. It is itself
            // a required parent of SegurosCotizacion and SegurosCotizacionDesglose in the two
            // mappings that follow.
            modelBuilder.Entity<RubroSeguro>()
                .Property(e => e.Rubro)
                .IsUnicode(false);

            modelBuilder.Entity<RubroSeguro>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Because cascade is off, a RubroSeguro used by any SegurosCotizacion must not be
            // deleted while those rows remain.
            modelBuilder.Entity<RubroSeguro>()
                .HasMany(e => e.SegurosCotizacion)
                .WithRequired(e => e.RubroSeguro)
                .WillCascadeOnDelete(false);

            // SegurosCotizacionDesglose requires a RubroSeguro here, plus a SubRubroSeguro and a
            // Cotizacion further on. That makes three required keys, none of them cascading.
            modelBuilder.Entity<RubroSeguro>()
                .HasMany(e => e.SegurosCotizacionDesglose)
                .WithRequired(e => e.RubroSeguro)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<SubAgenciaVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<SubRubroSeguro>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // This completes the three parents of SegurosCotizacionDesglose. Any of them can be
            // deleted once every SegurosCotizacionDesglose row naming it is gone.
            modelBuilder.Entity<SubRubroSeguro>()
                .HasMany(e => e.SegurosCotizacionDesglose)
                .WithRequired(e => e.SubRubroSeguro)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Sucursal>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoCliente>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // DocumentosPorTipo requires both a TipoCliente and a Documentos (see the Documentos
            // mapping), so each row links one TipoCliente row to one Documentos row.
            modelBuilder.Entity<TipoCliente>()
                .HasMany(e => e.DocumentosPorTipo)
                .WithRequired(e => e.TipoCliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TipoCombustible>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoCuenta>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoDireccion>()
                .Property(e => e.IdTipoDireccion)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<TipoDireccion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoEmail>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoEmpleador>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoEnvioCuenta>()
                .Property(e => e.IdTipoEnvioCuenta)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<TipoEnvioCuenta>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // IdTipoFormaDesembolso is non-Unicode but not fixed-length, so its values are stored
            // as written, without padding.
            modelBuilder.Entity<TipoFormaDesembolso>()
                .Property(e => e.IdTipoFormaDesembolso)
                .IsUnicode(false);

            modelBuilder.Entity<TipoFormaDesembolso>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Tipo is fixed-length without IsUnicode(false), so it keeps the conventional Unicode
            // setting; shorter values are padded.
            modelBuilder.Entity<TipoFormaDesembolso>()
                .Property(e => e.Tipo)
                .IsFixedLength();

            // This is the key code of TipoFuenteIngreso. The IdFuenteIngreso columns on
            // IngresoRequerido, ParamCalculoSeguro, Cotizacion and InformacionLaboralCliente use
            // the same fixed-length, non-Unicode shape.
            modelBuilder.Entity<TipoFuenteIngreso>()
                .Property(e => e.IdFuenteIngreso)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<TipoFuenteIngreso>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Each IngresoRequerido requires a TipoFuenteIngreso. With cascade off, a
            // TipoFuenteIngreso still in use must keep its place until those rows are removed.
            modelBuilder.Entity<TipoFuenteIngreso>()
                .HasMany(e => e.IngresoRequerido)
                .WithRequired(e => e.TipoFuenteIngreso)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TipoFuncionalidadCuenta>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoIdentificacion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoIdentificacion>()
                .Property(e => e.CodCobis)
                .IsUnicode(false);

            modelBuilder.Entity<TipoIdentificacion>()
                .Property(e => e.CodBolivar)
                .IsUnicode(false);

            // Garantia refers to TipoIdentificacion optionally through
            // ConductorHabitual_IdTipoIdentificacion. Naming the column here stops EF from
            // inferring a key column from the navigation and key names. A Garantia with this
            // column null has no TipoIdentificacion.
            modelBuilder.Entity<TipoIdentificacion>()
                .HasMany(e => e.Garantia)
                .WithOptional(e => e.TipoIdentificacion)
                .HasForeignKey(e => e.ConductorHabitual_IdTipoIdentificacion);

            modelBuilder.Entity<TipoMotivo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoRubroSeguro>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // TipoRubroSeguro is the second required, non-cascading parent of RubroSeguro,
            // alongside Aseguradora.
            modelBuilder.Entity<TipoRubroSeguro>()
                .HasMany(e => e.RubroSeguro)
                .WithRequired(e => e.TipoRubroSeguro)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TipoSolicitante>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Each Solicitante requires a TipoSolicitante, a Cliente and a Solicitud (the last two
            // configured further down), so all three keys must be valid before SaveChanges.
            modelBuilder.Entity<TipoSolicitante>()
                .HasMany(e => e.Solicitante)
                .WithRequired(e => e.TipoSolicitante)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TipoTasa>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoTasaReferencia>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // IdTipoTelefono has the same fixed-length, non-Unicode shape here and on
            // TelefonoCliente.
            modelBuilder.Entity<TipoTelefono>()
                .Property(e => e.IdTipoTelefono)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<TipoTelefono>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoTraccion>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoTransmision>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            modelBuilder.Entity<TipoVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // TipoVehiculo is the last of the five required parents of
            // ProgramaCrediticioCondiciones set up in this method.
            modelBuilder.Entity<TipoVehiculo>()
                .HasMany(e => e.ProgramaCrediticioCondiciones)
                .WithRequired(e => e.TipoVehiculo)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UsoVehiculo>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // This column has the same fixed-length shape as PeriodoReajuste.IdPeriodoReajuste.
            modelBuilder.Entity<CondicionesTasaCotizacion>()
                .Property(e => e.IdPeriodoReajuste)
                .IsFixedLength()
                .IsUnicode(false);

            // Cotizacion carries its own Identificacion, name parts and Email columns. No
            // relationship between Cotizacion and Cliente is configured in this method.
            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.Identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.PrimerNombre)
                .IsUnicode(false);

            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.SegundoNombre)
                .IsUnicode(false);

            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.PrimerApellido)
                .IsUnicode(false);

            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.SegundoApellido)
                .IsUnicode(false);

            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.IdFuenteIngreso)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cotizacion>()
                .Property(e => e.Email)
                .IsUnicode(false);

            // HasOptional(...).WithRequired(...) builds a one-to-zero-or-one link in which
            // EjecutivoCotizacion's primary key is also its foreign key to Cotizacion. A
            // Cotizacion with key 42 can have at most one EjecutivoCotizacion, and that row's key
            // is 42 too. An EjecutivoCotizacion cannot exist without its Cotizacion.
            modelBuilder.Entity<Cotizacion>()
                .HasOptional(e => e.EjecutivoCotizacion)
                .WithRequired(e => e.Cotizacion);

            // EscenarioCuotaCotizacion uses the same shared-key pattern, so each Cotizacion has at
            // most one such row, with the same key value.
            modelBuilder.Entity<Cotizacion>()
                .HasOptional(e => e.EscenarioCuotaCotizacion)
                .WithRequired(e => e.Cotizacion);

            // SegurosCotizacion rows require both a Cotizacion and a RubroSeguro. Neither parent
            // cascades, so a Cotizacion is deleted only after its SegurosCotizacion and
            // SegurosCotizacionDesglose rows.
            modelBuilder.Entity<Cotizacion>()
                .HasMany(e => e.SegurosCotizacion)
                .WithRequired(e => e.Cotizacion)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cotizacion>()
                .HasMany(e => e.SegurosCotizacionDesglose)
                .WithRequired(e => e.Cotizacion)
                .WillCascadeOnDelete(false);

            // NombreEjecutivo, CodOficial, LoginEjecutivo, Telefono and Email are stored as text
            // on the shared-key row, not taken from another table in this model.
            modelBuilder.Entity<EjecutivoCotizacion>()
                .Property(e => e.NombreEjecutivo)
                .IsUnicode(false);

            modelBuilder.Entity<EjecutivoCotizacion>()
                .Property(e => e.CodOficial)
                .IsUnicode(false);

            modelBuilder.Entity<EjecutivoCotizacion>()
                .Property(e => e.LoginEjecutivo)
                .IsUnicode(false);

            modelBuilder.Entity<EjecutivoCotizacion>()
                .Property(e => e.Telefono)
                .IsUnicode(false);

            modelBuilder.Entity<EjecutivoCotizacion>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<ProgramaCrediticio>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // IngresoRequerido depends on ProgramaCrediticio through a shared primary key, so each
            // ProgramaCrediticio has at most one IngresoRequerido with the same key value.
            // ProgramaCrediticioCondiciones, Moneda and TipoFuenteIngreso are also required
            // parents of IngresoRequerido. A new IngresoRequerido therefore needs a key equal to
            // its ProgramaCrediticio's and valid references to the other three.
            modelBuilder.Entity<ProgramaCrediticio>()
                .HasOptional(e => e.IngresoRequerido)
                .WithRequired(e => e.ProgramaCrediticio);

            // ProgramaCrediticioCondiciones now has five required, non-cascading parents in this
            // method: AnnoVehiculo, Campanna, Moneda, TipoVehiculo and ProgramaCrediticio. A new
            // row needs a valid key for each of them.
            modelBuilder.Entity<ProgramaCrediticio>()
                .HasMany(e => e.ProgramaCrediticioCondiciones)
                .WithRequired(e => e.ProgramaCrediticio)
                .WillCascadeOnDelete(false);

            // Deletion follows these links bottom-up: IngresoRequerido rows first, then
            // ProgramaCrediticioCondiciones, then ProgramaCrediticio. The reverse order fails
            // because no level cascades.
            modelBuilder.Entity<ProgramaCrediticioCondiciones>()
                .HasMany(e => e.IngresoRequerido)
                .WithRequired(e => e.ProgramaCrediticioCondiciones)
                .WillCascadeOnDelete(false);

            // This column has the same fixed-length shape as PeriodoReajuste.IdPeriodoReajuste and
            // CondicionesTasaCotizacion.IdPeriodoReajuste.
            modelBuilder.Entity<ProgramaCrediticioCondicionesTasa>()
                .Property(e => e.IdPeriodoReajuste)
                .IsFixedLength()
                .IsUnicode(false);

            // Cliente's fixed-length code columns (IdGenero, IdEstadoCivil, IdCategoriaRiesgo,
            // IdMorosidad, IdCapacidadPago, IdComportamientoPagoHistorico) mirror the key shapes
            // of the matching catalog tables. The rest of its text columns are variable-length
            // non-Unicode.
            modelBuilder.Entity<Cliente>()
                .Property(e => e.Ente)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.Identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.PrimerNombre)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.SegundoNombre)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.PrimerApellido)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.SegundoApellido)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.IdGenero)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.IdEstadoCivil)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.NumPlacaAutoActual)
                .IsUnicode(false);

            // TipoCliente here is a string property on Cliente, since IsUnicode exists only for
            // strings. It is not a link to the TipoCliente set, and no relationship between them
            // is configured in this method.
            modelBuilder.Entity<Cliente>()
                .Property(e => e.TipoCliente)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.ResultadoWoldCheck)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.IdCategoriaRiesgo)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.GeneradorMonedaExtranjera)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.IdMorosidad)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.IdCapacidadPago)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.IdComportamientoPagoHistorico)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.EstadoConBanco)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.NombreEmpresa)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.ActividadEmpresa)
                .IsUnicode(false);

            modelBuilder.Entity<Cliente>()
                .Property(e => e.NombreRepresentanteLegal)
                .IsUnicode(false);

            // CICPuntajeFinal is decimal(18, 4), one digit narrower than the (19, 4) columns. It
            // allows up to 14 digits before the point: 850.1234 fits, while a fifth decimal is
            // lost.
            modelBuilder.Entity<Cliente>()
                .Property(e => e.CICPuntajeFinal)
                .HasPrecision(18, 4);

            // CICFeActualizacion is a string property, so any date it holds compares as text in
            // queries and must be parsed in code.
            modelBuilder.Entity<Cliente>()
                .Property(e => e.CICFeActualizacion)
                .IsUnicode(false);

            // Cliente is a required, non-cascading parent of every collection configured from here
            // to TelefonoCliente. Deleting a Cliente means first deleting its AnalisisEstabilidad,
            // DataScoring, DataScoringDetalle, DireccionCliente, EmailCliente,
            // InformacionLaboralCliente, PosicionActivos, PosicionPasivos, PosicionTarjetas,
            // SensibilizacionSolicitud, Solicitante and TelefonoCliente rows, because EF will not
            // remove them itself.
            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.AnalisisEstabilidad)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.DataScoring)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.DataScoringDetalle)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.DireccionCliente)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.EmailCliente)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            // InformacionIngresosCliente shares its primary key with Cliente. There is at most one
            // such row per Cliente, it has the same key value, and it cannot exist without that
            // Cliente.
            modelBuilder.Entity<Cliente>()
                .HasOptional(e => e.InformacionIngresosCliente)
                .WithRequired(e => e.Cliente);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.InformacionLaboralCliente)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.PosicionActivos)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.PosicionPasivos)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.PosicionTarjetas)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.SensibilizacionSolicitud)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            // Solicitante requires a Cliente, a Solicitud and a TipoSolicitante, and blocks
            // deletion of each of them while it exists.
            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.Solicitante)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Cliente>()
                .HasMany(e => e.TelefonoCliente)
                .WithRequired(e => e.Cliente)
                .WillCascadeOnDelete(false);

            // This column matches TipoDireccion.IdTipoDireccion, which is fixed-length and
            // non-Unicode on both sides.
            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.IdTipoDireccion)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.DirExacta)
                .IsUnicode(false);

            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.ApartadoPostal)
                .IsUnicode(false);

            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.CodigoPostal)
                .IsUnicode(false);

            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.ZonaPostal)
                .IsUnicode(false);

            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.NumCasaApto)
                .IsUnicode(false);

            modelBuilder.Entity<DireccionCliente>()
                .Property(e => e.CodigoAreaMetro)
                .IsUnicode(false);

            modelBuilder.Entity<EmailCliente>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<HistorialDecision>()
                .Property(e => e.UsuarioFirma)
                .IsUnicode(false);

            // The income amounts come in pairs ending in Col and Dol, each decimal(19, 4), so
            // 1250000.5 is stored as 1250000.5000. These differ from the string amounts of
            // PosicionTarjetas and SituacionActual.
            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.SalarioBrutoCol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.SalarioBrutoDol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.SalarioNetoCol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.SalarioNetoDol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.VariableBrutoCol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.VariableBrutoDol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.VariableNetoCol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.VariableNetoDol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.OffShoreNetoCol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.OffShoreNetoDol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.OtrosNetoCol)
                .HasPrecision(19, 4);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.OtrosNetoDol)
                .HasPrecision(19, 4);

            // EstratoSocial here is a string code with the same fixed-length, non-Unicode shape as
            // EstratoSocial.IdEstratoSocial. No relationship between the two is configured in this
            // method, so the model does not check that the code exists.
            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.EstratoSocial)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<InformacionIngresosCliente>()
                .Property(e => e.Concepto)
                .IsUnicode(false);

            // IdFuenteIngreso again uses the fixed-length code shape of TipoFuenteIngreso.
            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.IdFuenteIngreso)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.ActividadEmpresa)
                .IsUnicode(false);

            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.NombreEmpresa)
                .IsUnicode(false);

            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.CedulaJuridica)
                .IsUnicode(false);

            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.CodContador)
                .IsUnicode(false);

            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.CodEmpPlanilla)
                .IsUnicode(false);

            modelBuilder.Entity<InformacionLaboralCliente>()
                .Property(e => e.DesEmpPlanilla)
                .IsUnicode(false);

            // EtapaOrigen, EtapaDestino, UsuarioOrigen and UsuarioDestino are plain text. No
            // relationship ties them to Etapas or to any other set in this model.
            modelBuilder.Entity<MotivoSolicitud>()
                .Property(e => e.EtapaOrigen)
                .IsUnicode(false);

            modelBuilder.Entity<MotivoSolicitud>()
                .Property(e => e.EtapaDestino)
                .IsUnicode(false);

            modelBuilder.Entity<MotivoSolicitud>()
                .Property(e => e.UsuarioOrigen)
                .IsUnicode(false);

            modelBuilder.Entity<MotivoSolicitud>()
                .Property(e => e.UsuarioDestino)
                .IsUnicode(false);

            // Solicitud.Proceso is fixed-length without IsUnicode(false), as are the Proceso
            // columns on SituacionActual and SituacionHistorica.
            // ParamMaximoEndeudamientoNCP.Proceso is variable-length non-Unicode, so a value
            // copied between them may gain or lose trailing padding.
            modelBuilder.Entity<Solicitud>()
                .Property(e => e.Proceso)
                .IsFixedLength();

            modelBuilder.Entity<Solicitud>()
                .Property(e => e.TelSucursal)
                .IsUnicode(false);

            modelBuilder.Entity<Solicitud>()
                .Property(e => e.FaxSucursal)
                .IsUnicode(false);

            // Solicitud is a required, non-cascading parent of nine dependents configured from
            // here on: CondicionesFormalizacionSolicitud, Solicitante, AnalisisEstabilidad,
            // DataScoring, DataScoringDetalle, the three Posicion sets and
            // SensibilizacionSolicitud. All of them must be deleted before the Solicitud.
            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.CondicionesFormalizacionSolicitud)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.Solicitante)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            // Like Solicitante, the dependents from AnalisisEstabilidad through
            // SensibilizacionSolicitud each require a Cliente as well as a Solicitud. Every such
            // row needs both keys set, and it blocks deletion of either parent.
            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.AnalisisEstabilidad)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.DataScoring)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.DataScoringDetalle)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.PosicionActivos)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.PosicionPasivos)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.PosicionTarjetas)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Solicitud>()
                .HasMany(e => e.SensibilizacionSolicitud)
                .WithRequired(e => e.Solicitud)
                .WillCascadeOnDelete(false);

            // This column is fixed-length like TipoTelefono.IdTipoTelefono. CodigoArea, Telefono
            // and Extension below are variable-length text.
            modelBuilder.Entity<TelefonoCliente>()
                .Property(e => e.IdTipoTelefono)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<TelefonoCliente>()
                .Property(e => e.CodigoArea)
                .IsUnicode(false);

            modelBuilder.Entity<TelefonoCliente>()
                .Property(e => e.Telefono)
                .IsUnicode(false);

            modelBuilder.Entity<TelefonoCliente>()
                .Property(e => e.Extension)
                .IsUnicode(false);

            // AnalisisEstabilidad keeps its measures as strings, including AnnosExperienciaNegocio
            // and VecesIngresoNetoCubreCuota. As text, "10" sorts before "9", so ordering or
            // thresholds on these columns in queries work on characters, not numbers.
            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.TipoCliente)
                .IsUnicode(false);

            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.AntiguedadLaboral)
                .IsUnicode(false);

            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.AnnosExperienciaNegocio)
                .IsUnicode(false);

            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.RiesgoConcentracion)
                .IsUnicode(false);

            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.ActividadEmpresa)
                .IsUnicode(false);

            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.NivelSocioeconomico)
                .IsUnicode(false);

            modelBuilder.Entity<AnalisisEstabilidad>()
                .Property(e => e.VecesIngresoNetoCubreCuota)
                .IsUnicode(false);

            modelBuilder.Entity<BeneficiarioSeguro>()
                .Property(e => e.Identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<BeneficiarioSeguro>()
                .Property(e => e.NombreCompleto)
                .IsUnicode(false);

            // DataFaseII has no relationship configured in this method. Identifiers such as
            // NoOperacion, NumeroGarantia and ConsecutivoBien are free text, and the model does
            // not check them against Garantia or any other set.
            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.TipoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.NLinea)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.ProgCrediticio)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.Clasificacion)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.NumeroGarantia)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.ConsecutivoBien)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.PolizaAuto)
                .IsUnicode(false);

            // IdTipoEnvioCuenta matches TipoEnvioCuenta.IdTipoEnvioCuenta in shape, but no
            // relationship ties them together here.
            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.IdTipoEnvioCuenta)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.InstruccionesEspeciales)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.NoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.df_poliza_seguro)
                .IsUnicode(false);

            // df_benef_registrados is a fixed-length code and loads padded to the column width.
            modelBuilder.Entity<DataFaseII>()
                .Property(e => e.df_benef_registrados)
                .IsFixedLength()
                .IsUnicode(false);

            // FeCreacionEnte and FeUltProducto are strings, so their SQL ordering follows the
            // characters of whatever date format is stored.
            modelBuilder.Entity<DataScoring>()
                .Property(e => e.FeCreacionEnte)
                .IsUnicode(false);

            modelBuilder.Entity<DataScoring>()
                .Property(e => e.FeUltProducto)
                .IsUnicode(false);

            // Castigado is fixed-length, so trim it before comparing in C#.
            modelBuilder.Entity<DataScoring>()
                .Property(e => e.Castigado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<DataScoring>()
                .Property(e => e.Morosidad)
                .IsUnicode(false);

            modelBuilder.Entity<DataScoring>()
                .Property(e => e.RelCteBanco)
                .IsUnicode(false);

            modelBuilder.Entity<DataScoringDetalle>()
                .Property(e => e.TOperacion)
                .IsUnicode(false);

            // ConclusionJustificacion, ConclusionRecomendacion and UsuarioFirma1 to UsuarioFirma4
            // are independent text columns. No relationship is configured for DatosAprobacion.
            modelBuilder.Entity<DatosAprobacion>()
                .Property(e => e.ConclusionJustificacion)
                .IsUnicode(false);

            modelBuilder.Entity<DatosAprobacion>()
                .Property(e => e.UsuarioFirma1)
                .IsUnicode(false);

            modelBuilder.Entity<DatosAprobacion>()
                .Property(e => e.UsuarioFirma2)
                .IsUnicode(false);

            modelBuilder.Entity<DatosAprobacion>()
                .Property(e => e.UsuarioFirma3)
                .IsUnicode(false);

            modelBuilder.Entity<DatosAprobacion>()
                .Property(e => e.UsuarioFirma4)
                .IsUnicode(false);

            modelBuilder.Entity<DatosAprobacion>()
                .Property(e => e.ConclusionRecomendacion)
                .IsUnicode(false);

            modelBuilder.Entity<Documentos>()
                .Property(e => e.Descripcion)
                .IsUnicode(false);

            // Documentos is the second required parent of DocumentosPorTipo, alongside
            // TipoCliente. A Documentos row named by any DocumentosPorTipo row must not be deleted
            // while that row exists.
            modelBuilder.Entity<Documentos>()
                .HasMany(e => e.DocumentosPorTipo)
                .WithRequired(e => e.Documentos)
                .WillCascadeOnDelete(false);

            // EPResultadoCIC has no relationship configured here. rc_solicitud and
            // rc_identificacion are text, not keys to Solicitud or Cliente, so the model does not
            // make them match existing rows.
            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_llave_registro)
                .IsUnicode(false);

            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_incidente)
                .IsUnicode(false);

            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_solicitud)
                .IsUnicode(false);

            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_proceso)
                .IsUnicode(false);

            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_resultado)
                .IsUnicode(false);

            modelBuilder.Entity<EPResultadoCIC>()
                .Property(e => e.rc_tabla)
                .IsUnicode(false);

            // ValorInicial and Comision are string properties, so the amounts they hold need
            // parsing in code and compare as text in queries.
            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.ValorInicial)
                .IsUnicode(false);

            // The property is FormaDesembolso1 because C# does not allow a member to share the
            // name of its enclosing FormaDesembolso class.
            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.FormaDesembolso1)
                .IsUnicode(false);

            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.Beneficiario)
                .IsUnicode(false);

            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.Comision)
                .IsUnicode(false);

            // SegDesempleo, SegVida and TipoRegistro are fixed-length codes padded to their width.
            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.SegDesempleo)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.SegVida)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<FormaDesembolso>()
                .Property(e => e.TipoRegistro)
                .IsFixedLength()
                .IsUnicode(false);

            // Garantia's text columns are variable-length non-Unicode. The only relationship
            // configured for Garantia in this method is the optional TipoIdentificacion link.
            modelBuilder.Entity<Garantia>()
                .Property(e => e.Chasis)
                .IsUnicode(false);

            modelBuilder.Entity<Garantia>()
                .Property(e => e.Motor)
                .IsUnicode(false);

            modelBuilder.Entity<Garantia>()
                .Property(e => e.Placa)
                .IsUnicode(false);

            modelBuilder.Entity<Garantia>()
                .Property(e => e.Color)
                .IsUnicode(false);

            modelBuilder.Entity<Garantia>()
                .Property(e => e.InscritoANombre)
                .IsUnicode(false);

            // ConductorHabitual_Identificacion is stored as text. The column mapped to
            // TipoIdentificacion is ConductorHabitual_IdTipoIdentificacion, configured under
            // TipoIdentificacion.
            modelBuilder.Entity<Garantia>()
                .Property(e => e.ConductorHabitual_Identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<Garantia>()
                .Property(e => e.ConductorHabitual_Nombre)
                .IsUnicode(false);

            // PosicionActivos requires a Cliente and a Solicitud. NumOperacion, FeInicio and
            // FeVencimiento are text, so comparisons on FeVencimiento in queries compare strings.
            modelBuilder.Entity<PosicionActivos>()
                .Property(e => e.TipoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionActivos>()
                .Property(e => e.NumOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionActivos>()
                .Property(e => e.FeInicio)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionActivos>()
                .Property(e => e.FeVencimiento)
                .IsUnicode(false);

            // Estado and Moneda are fixed-length codes. PosicionPasivos and PosicionTarjetas
            // configure Moneda the same way, but Moneda on SituacionActual and SituacionFinal is
            // variable-length, so one code may carry padding in one table and not in the other.
            modelBuilder.Entity<PosicionActivos>()
                .Property(e => e.Estado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<PosicionActivos>()
                .Property(e => e.Moneda)
                .IsFixedLength()
                .IsUnicode(false);

            // CoTipocuenta and TipoCuenta are two separate text columns. No relationship to the
            // TipoCuenta set is configured.
            modelBuilder.Entity<PosicionPasivos>()
                .Property(e => e.CoTipocuenta)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionPasivos>()
                .Property(e => e.TipoCuenta)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionPasivos>()
                .Property(e => e.NumCuenta)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionPasivos>()
                .Property(e => e.FeInicio)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionPasivos>()
                .Property(e => e.Moneda)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.TitularTarjeta)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.Moneda)
                .IsFixedLength()
                .IsUnicode(false);

            // LimiteCredito, Saldo, PagoMinimo and MontoUltimoPago are string properties, since
            // IsUnicode exists only for strings. Sums and comparisons need conversion in code: as
            // text, "1000" sorts before "950".
            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.LimiteCredito)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.Saldo)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.PagoMinimo)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.ClasificacionPago)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.Estado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.FeApertura)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.FeUltimoPago)
                .IsUnicode(false);

            modelBuilder.Entity<PosicionTarjetas>()
                .Property(e => e.MontoUltimoPago)
                .IsUnicode(false);

            // Usuario is fixed-length, so a stored value such as "abc" loads padded to the column
            // width. Code matching it against a current user name should trim it first.
            modelBuilder.Entity<RolUsuario>()
                .Property(e => e.Usuario)
                .IsFixedLength()
                .IsUnicode(false);

            // SensibilizacionOperacion and SensibilizacionResumen store their proceso and
            // identificacion values as text and have no relationship configured here. They can be
            // joined to other tables only by value in queries.
            modelBuilder.Entity<SensibilizacionOperacion>()
                .Property(e => e.so_proceso)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionOperacion>()
                .Property(e => e.so_identificacion)
                .IsUnicode(false);

            // so_estado is a fixed-length code and loads padded.
            modelBuilder.Entity<SensibilizacionOperacion>()
                .Property(e => e.so_estado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionOperacion>()
                .Property(e => e.so_id_operacion)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionOperacion>()
                .Property(e => e.so_producto)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionResumen>()
                .Property(e => e.sr_proceso)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionResumen>()
                .Property(e => e.sr_identificacion)
                .IsUnicode(false);

            // SensibilizacionSolicitud requires a Cliente and a Solicitud but also stores
            // ss_identificacion and ss_proceso as its own text columns. Nothing in the model keeps
            // those in step with the linked rows.
            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_tipocambio)
                .IsUnicode(false);

            // The esc1, esc2 and esc3 groups each have six string columns: cuota, ingresosnetos,
            // cuotaingreso, endeudamiento, tasa and tipocambio_esp. Being text, these numbers must
            // be parsed in code. A fourth group would need six new properties and six mapping
            // lines.
            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc1_cuota)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc1_ingresosnetos)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc1_cuotaingreso)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc1_endeudamiento)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc1_tasa)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc1_tipocambio_esp)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc2_cuota)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc2_ingresosnetos)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc2_cuotaingreso)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc2_endeudamiento)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc2_tasa)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc2_tipocambio_esp)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc3_cuota)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc3_ingresosnetos)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc3_cuotaingreso)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc3_endeudamiento)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc3_tasa)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_esc3_tipocambio_esp)
                .IsUnicode(false);

            modelBuilder.Entity<SensibilizacionSolicitud>()
                .Property(e => e.ss_proceso)
                .IsUnicode(false);

            // Proceso is fixed-length without IsUnicode(false), like Solicitud.Proceso.
            // SituacionFinal configures no Proceso in this method.
            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.Proceso)
                .IsFixedLength();

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.Identificacion)
                .IsUnicode(false);

            // Estado is fixed-length and non-Unicode, and SituacionFinal and SituacionHistorica
            // configure it the same way.
            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.Estado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.IdOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.Moneda)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.FecVencimiento)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.TipoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.Condicion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.EstadoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.EntidadAcreedora)
                .IsUnicode(false);

            // Saldo, CuotasEquivalente, MontoOriginal and MontoNoDesembolsado are string
            // properties. Totals across IdOperacion rows need parsing in code, unlike the
            // decimal(19, 4) columns of InformacionIngresosCliente.
            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.Saldo)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.CuotasEquivalente)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.MontoOriginal)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.FecInicio)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.MontoNoDesembolsado)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionActual>()
                .Property(e => e.TipoTasa)
                .IsUnicode(false);

            // SituacionFinal mirrors most SituacionActual columns, but its dates are named
            // FeVencimiento and FeInicio where SituacionActual uses FecVencimiento and FecInicio.
            // It also adds MotivoLiquidacion, CategoriaOperacion, PeriodoReportado and
            // StatusTabla.
            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.Identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.Estado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.IdOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.Moneda)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.FeVencimiento)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.TipoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.Condicion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.EstadoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.EntidadAcreedora)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.FeInicio)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.MotivoLiquidacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.CategoriaOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.PeriodoReportado)
                .IsUnicode(false);

            // StatusTabla is fixed-length, so its value loads padded to the column width.
            modelBuilder.Entity<SituacionFinal>()
                .Property(e => e.StatusTabla)
                .IsFixedLength()
                .IsUnicode(false);

            // SituacionHistorica.Proceso has the same fixed-length, Unicode-default shape as
            // Proceso on Solicitud and SituacionActual.
            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.Proceso)
                .IsFixedLength();

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.Identificacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.Estado)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.IdOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.FecVencimiento)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.EstadoOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.MotivoLiquidacion)
                .IsUnicode(false);

            // AtrasoMaximo, AtrasoMedio and Ponderador are strings. Comparing them as text picks
            // "30" over "120" as the larger, so convert them to numbers before comparing.
            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.AtrasoMaximo)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.AtrasoMedio)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.CategoriaOperacion)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.PeriodoReportado)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.EntidadAcreedora)
                .IsUnicode(false);

            modelBuilder.Entity<SituacionHistorica>()
                .Property(e => e.Ponderador)
                .IsUnicode(false);

            // CategoriaRiesgo holds four fixed-length codes: its own IdCategoriaRiesgo, plus
            // IdMorosidad, IdComportamientoPagoHistorico and IdCapacidadPago, which are also
            // stored on Cliente. All four match their counterparts' fixed-length, non-Unicode
            // shape, so equal values carry the same padding. No relationships among them are
            // configured here.
            modelBuilder.Entity<CategoriaRiesgo>()
                .Property(e => e.IdCategoriaRiesgo)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<CategoriaRiesgo>()
                .Property(e => e.IdMorosidad)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<CategoriaRiesgo>()
                .Property(e => e.IdComportamientoPagoHistorico)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<CategoriaRiesgo>()
                .Property(e => e.IdCapacidadPago)
                .IsFixedLength()
                .IsUnicode(false);
        }
    }
}

-- Schema of the Prendario database for SQLite: one table per entity that PrendarioContext maps, with the
-- columns and keys the mapping names (SQLite drops the schema part of [Table("Schema.Name")]).

CREATE TABLE [AgenciaVehiculo] (
  [IdAgenciaVehiculo] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdAgenciaVehiculo])
);

CREATE TABLE [AgenteSeguro] (
  [IdAgenteSeguro] int NOT NULL,
  [IdAseguradora] int,
  [NombreCompleto] varchar(100),
  [Email] varchar(50),
  [Telefono] varchar(50),
  [Direccion] varchar(400),
  [NumLicencia] nvarchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdAgenteSeguro])
);

CREATE TABLE [AnalisisEstabilidad] (
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [TipoCliente] varchar(50),
  [AntiguedadLaboral] varchar(50),
  [AnnosExperienciaNegocio] varchar(50),
  [RiesgoConcentracion] varchar(4),
  [ActividadEmpresa] varchar(50),
  [NivelSocioeconomico] varchar(50),
  [VecesIngresoNetoCubreCuota] varchar(10),
  PRIMARY KEY ([IdSolicitud], [IdCliente])
);

CREATE TABLE [AnnoVehiculo] (
  [IdAnnoVehiculo] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdAnnoVehiculo])
);

CREATE TABLE [Aseguradora] (
  [IdAseguradora] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdAseguradora])
);

CREATE TABLE [BeneficiarioSeguro] (
  [IdBeneficiarioSeguro] int NOT NULL,
  [IdSolicitud] int,
  [IdRubroSeguro] int,
  [IdTipoIdentificacion] int,
  [Identificacion] varchar(50),
  [NombreCompleto] varchar(100),
  [Porcentaje] decimal(18,2),
  [Parentesco] nvarchar(100),
  [Telefono] nvarchar(50),
  [Direccion] nvarchar(500),
  [FechaNacimiento] datetime,
  PRIMARY KEY ([IdBeneficiarioSeguro])
);

CREATE TABLE [Campanna] (
  [IdCampanna] int NOT NULL,
  [Descripcion] varchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdCampanna])
);

CREATE TABLE [Canton] (
  [IdCanton] int NOT NULL,
  [IdProvincia] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdCanton])
);

CREATE TABLE [CapacidadPago] (
  [IdCapacidadPago] char(5) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdCapacidadPago])
);

CREATE TABLE [CarroceriaVehiculo] (
  [IdCarroceriaVehiculo] int NOT NULL,
  [Descripcion] varchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdCarroceriaVehiculo])
);

CREATE TABLE [CategoriaRiesgo] (
  [IdCategoriaRiesgo] char(5) NOT NULL,
  [IdMorosidad] char(5),
  [IdComportamientoPagoHistorico] char(5),
  [IdCapacidadPago] char(5),
  PRIMARY KEY ([IdCategoriaRiesgo])
);

CREATE TABLE [CategoriaVehiculo] (
  [IdCategoriaVehiculo] int NOT NULL,
  [Descripcion] nvarchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdCategoriaVehiculo])
);

CREATE TABLE [Cliente] (
  [IdCliente] int NOT NULL,
  [Ente] varchar(50),
  [Identificacion] varchar(50),
  [IdTipoIdentificacion] int,
  [PrimerNombre] varchar(50),
  [SegundoNombre] varchar(50),
  [PrimerApellido] varchar(50),
  [SegundoApellido] varchar(50),
  [IdGenero] char(3),
  [IdEstadoCivil] char(3),
  [IdNacionalidad] int,
  [IdPaisNacimiento] int,
  [NumeroDependientes] smallint,
  [HijosHasta21] smallint,
  [HijosMayores21] smallint,
  [FeNacimiento] datetime,
  [FeVenceIdentificacion] datetime,
  [IdCondicionVivienda] int,
  [AntiguedadVivienda] smallint,
  [EsResidente] bit,
  [ResidenteAnnos] smallint,
  [ResidenteMeses] smallint,
  [TieneAuto] bit,
  [NumPlacaAutoActual] varchar(20),
  [IdNivelEducacion] int,
  [IdNivelSocioEconomico] int,
  [IdProfesion] nvarchar(5),
  [EnListaNegra] bit,
  [EnMalasReferencias] bit,
  [TipoCliente] varchar(20),
  [ResultadoWoldCheck] varchar(20),
  [ResultadoCIC] int,
  [IdCategoriaRiesgo] char(5),
  [GeneradorMonedaExtranjera] varchar(150),
  [IdMorosidad] char(5),
  [IdCapacidadPago] char(5),
  [IdComportamientoPagoHistorico] char(5),
  [EstadoConBanco] varchar(3),
  [NombreEmpresa] varchar(150),
  [CapitalSocial] decimal(18,2),
  [ActividadEmpresa] varchar(150),
  [FechaVencimiento] datetime,
  [NombreRepresentanteLegal] varchar(150),
  [CICPuntajeFinal] decimal(18,4),
  [CICDeudasRefinanciar] nvarchar,
  [CICFeActualizacion] varchar(20),
  [AcumuladoConBanco] decimal(18,2),
  [EsValidado] bit,
  [NumerosVecesEstadoCivil] int,
  PRIMARY KEY ([IdCliente])
);

CREATE TABLE [ComportamientoPagoHistorico] (
  [IdComportamientoPagoHistorico] char(5) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdComportamientoPagoHistorico])
);

CREATE TABLE [CondicionesFormalizacion] (
  [IdCondicionesFormalizacion] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdCondicionesFormalizacion])
);

CREATE TABLE [CondicionesFormalizacionSolicitud] (
  [IdCondicionesFormalizacion] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [Estado] bit,
  PRIMARY KEY ([IdCondicionesFormalizacion], [IdSolicitud])
);

CREATE TABLE [CondicionesTasaCotizacion] (
  [IdCondicionesTasaCotizacion] int NOT NULL,
  [IdCotizacion] int,
  [Periodo] int,
  [IdTipoTasa] int,
  [IdTipoTasaReferencia] int,
  [TasaReferencia] decimal(18,2),
  [PlazoMeses] int,
  [Spread] decimal(18,2),
  [TasaMinima] decimal(18,2),
  [IdPeriodoReajuste] char(2),
  PRIMARY KEY ([IdCondicionesTasaCotizacion])
);

CREATE TABLE [CondicionVivienda] (
  [IdCondicionVivienda] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdCondicionVivienda])
);

CREATE TABLE [CorreoAgencia] (
  [IdCorreoAgencia] int NOT NULL,
  [Email] varchar(100),
  [Estado] bit,
  [IdSubAgenciaVehiculo] int,
  PRIMARY KEY ([IdCorreoAgencia])
);

CREATE TABLE [Cotizacion] (
  [IdCotizacion] int NOT NULL,
  [IdAgenciaVehiculo] int NOT NULL,
  [IdSubAgenciaVehiculo] int,
  [IdMarcaVehiculo] int,
  [IdEstiloVehiculo] int,
  [IdAnnoVehiculo] int,
  [IdUsoVehiculo] int NOT NULL,
  [IdTipoVehiculo] int,
  [IdMoneda] int,
  [IdCampanna] int,
  [IdProgramaCrediticio] int,
  [IdTipoGracia] int NOT NULL,
  [IdTipoIdentificacion] int,
  [IdFuenteIngreso] char(5),
  [Identificacion] varchar,
  [PrimerNombre] varchar,
  [SegundoNombre] varchar,
  [PrimerApellido] varchar,
  [SegundoApellido] varchar,
  [Email] varchar,
  [FeCotiza] datetime NOT NULL,
  [EstadoCotiza] int NOT NULL,
  [EsColaborador] bit,
  [ValorVehiculo] decimal(18,2),
  [MontoPrima] decimal(18,2),
  [PorcPrima] decimal(18,2),
  [PorcPrimaMinima] decimal(18,2),
  [PorcIngresoMinReq] decimal(18,2),
  [PorcComision] decimal(18,2),
  [MontoComision] decimal(18,2),
  [MontoTraspaso] decimal(18,2),
  [MontoConstitucionPrenda] decimal(18,2),
  [MontoPrestamo] decimal(18,2),
  [MontoDesembolso] decimal(18,2),
  [CuotaPrestamo] decimal(18,2),
  [TipoCambio] decimal(18,2),
  [PeriodoMesesCredito] int,
  [PeriodoMesesGracia] int,
  [IngresoMinReqCol] decimal(18,2) NOT NULL,
  [IngresoMInReqDol] decimal(18,2) NOT NULL,
  [IngresoRequeridoColones] decimal(18,2),
  [IngresoRequeridoDolares] decimal(18,2),
  [CuotaSinSeguroPeriodo1] decimal(18,2),
  [CuotaSinSeguroPeriodo2] decimal(18,2),
  [CuotaSinSeguroPeriodo3] decimal(18,2),
  [AplicaCompraTasa] bit NOT NULL,
  [PorcCompraTasa] decimal(18,2),
  [AplicaPolizaVehiculoGratis] bit,
  [Promocion] nvarchar,
  [EsSeguroVidaManual] bit NOT NULL,
  [EsSeguroDesempleoManual] bit NOT NULL,
  [EsSeguroAutoManual] bit NOT NULL,
  PRIMARY KEY ([IdCotizacion])
);

CREATE TABLE [CuentaAgencia] (
  [IdCuentaAgencia] int NOT NULL,
  [IdMoneda] int,
  [IdTipoFuncionalidadCuenta] int NOT NULL,
  [NumCuenta] varchar,
  [TipoCuenta] nchar(3),
  [Descripcion] nvarchar,
  [Estado] bit,
  PRIMARY KEY ([IdCuentaAgencia])
);

CREATE TABLE [CuentasInternas] (
  [IdCuenta] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdMoneda] int NOT NULL,
  [IdTipoCuenta] int,
  [Ncuenta] nvarchar,
  [CuentaNueva] bit NOT NULL,
  PRIMARY KEY ([IdCuenta])
);

CREATE TABLE [DataFaseII] (
  [IdDataFaseII] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdTipoCuenta] int NOT NULL,
  [IdCuenta] int,
  [IdFormaPago] int,
  [IdTipoEnvioCuenta] char(2),
  [TipoOperacion] varchar,
  [NLinea] varchar,
  [ProgCrediticio] varchar,
  [Clasificacion] varchar,
  [NumeroGarantia] varchar,
  [ConsecutivoBien] varchar,
  [PolizaAuto] varchar,
  [InstruccionesEspeciales] varchar,
  [NoOperacion] varchar,
  [MontoDesembolso] decimal(18,2),
  [NumCuotas] int,
  [NumOperacionesVigentes] int,
  [PlazoEnDias] int,
  [FechaInicio] datetime,
  [FechaFin] datetime,
  [FechaPrimerPagoCapital] datetime,
  [FechaPrimerPagoInteres] datetime,
  [FechaRegeneracion] datetime,
  [CrearCuenta] nvarchar,
  [CumpleCondiciones] nvarchar,
  [NoCumpleCondiciones] nvarchar,
  [ClienteFirmo] nvarchar,
  [ClienteNoFirmo] nvarchar,
  [df_poliza_seguro] varchar,
  [df_benef_registrados] char(128),
  PRIMARY KEY ([IdDataFaseII])
);

CREATE TABLE [DataScoring] (
  [IdDataScoring] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [FeCreacionEnte] varchar,
  [FeUltProducto] varchar,
  [Atrasos30d] int,
  [Castigado] char(128),
  [ChequesDevueltos] int,
  [MaxAtraso3m] decimal(18,2),
  [MaxAtraso6m] decimal(18,2),
  [MaxAtraso12m] decimal(18,2),
  [MaxAtrasoHist] decimal(18,2),
  [Morosidad] varchar,
  [OperCanceladas] int,
  [OperCanceladas6m] int,
  [Reestructurado] int,
  [RelCteBanco] varchar,
  PRIMARY KEY ([IdDataScoring])
);

CREATE TABLE [DataScoringDetalle] (
  [IdDataScoringDetalle] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [TOperacion] varchar,
  [Atraso30d] int,
  [MaxAtraso3m] int,
  [MaxAtraso6m] int,
  [MaxAtraso12m] int,
  [MaxAtrasoHist] int,
  [MaxAtrasoAct] int,
  [ProdCastigado] int,
  PRIMARY KEY ([IdDataScoringDetalle])
);

CREATE TABLE [DatosAprobacion] (
  [IdDatosAprobacion] int NOT NULL,
  [IdSolicitud] int,
  [IdDecision] int,
  [IdMotivo] int,
  [IdRecomendacion] int,
  [IdExcepcion] int,
  [Excepcion2] int,
  [TieneExcepciones] bit,
  [LimiteRecomendado] decimal(18,2),
  [TipoAprobacionCaso] int NOT NULL,
  [ConclusionJustificacion] varchar,
  [ConclusionRecomendacion] varchar,
  [UsuarioFirma1] varchar,
  [UsuarioFirma2] varchar,
  [UsuarioFirma3] varchar,
  [UsuarioFirma4] varchar,
  PRIMARY KEY ([IdDatosAprobacion])
);

CREATE TABLE [Decision] (
  [IdDecision] int NOT NULL,
  [Descripcion] nvarchar,
  PRIMARY KEY ([IdDecision])
);

CREATE TABLE [DecisionPorEtapa] (
  [IdDecisionPorEtapa] int NOT NULL,
  [IdDecision] int NOT NULL,
  [Proceso] nvarchar,
  [Etapa] nvarchar,
  [GrupoIn] nvarchar,
  [GrupoNotIn] nvarchar,
  [MontoMin] decimal(18,2),
  [MontoMax] decimal(18,2),
  PRIMARY KEY ([IdDecisionPorEtapa])
);

CREATE TABLE [DevaluacionEsperada] (
  [de_proceso] varchar(128) NOT NULL,
  PRIMARY KEY ([de_proceso])
);

CREATE TABLE [DireccionCliente] (
  [IdDireccion] int NOT NULL,
  [IdCliente] int NOT NULL,
  [IdTipoDireccion] char(3),
  [IdProvincia] int,
  [IdCanton] int,
  [IdDistrito] int,
  [DirExacta] varchar,
  [ApartadoPostal] varchar,
  [CodigoPostal] varchar,
  [ZonaPostal] varchar,
  [NumCasaApto] varchar,
  [CodigoAreaMetro] varchar,
  [Secuencial] int,
  PRIMARY KEY ([IdDireccion], [IdCliente])
);

CREATE TABLE [Distrito] (
  [IdDistrito] int NOT NULL,
  [IdCanton] int NOT NULL,
  [Descripcion] varchar,
  PRIMARY KEY ([IdDistrito], [IdCanton])
);

CREATE TABLE [Documentos] (
  [IdDocumento] int NOT NULL,
  [Descripcion] varchar,
  PRIMARY KEY ([IdDocumento])
);

CREATE TABLE [DocumentosPorSolicitud] (
  [IdSolicitud] int NOT NULL,
  [IdDocumento] int NOT NULL,
  PRIMARY KEY ([IdSolicitud], [IdDocumento])
);

CREATE TABLE [DocumentosPorTipo] (
  [IdDocumento] int NOT NULL,
  [IdTipoCliente] int NOT NULL,
  PRIMARY KEY ([IdDocumento], [IdTipoCliente])
);

CREATE TABLE [EjecutivoCotizacion] (
  [IdCotizacion] int NOT NULL,
  [NombreEjecutivo] varchar,
  [CodOficial] varchar,
  [LoginEjecutivo] varchar,
  [Telefono] varchar,
  [Email] varchar,
  [EjecutivoAgenciaNombre] nvarchar,
  [EjecutivoAgenciaEmail] nvarchar,
  PRIMARY KEY ([IdCotizacion])
);

CREATE TABLE [EmailCliente] (
  [IdEmail] int NOT NULL,
  [IdCliente] int NOT NULL,
  [IdTipoEmail] int,
  [Email] varchar,
  [Secuencial] int,
  PRIMARY KEY ([IdEmail], [IdCliente])
);

CREATE TABLE [EPReglas] (
  [re_proceso] varchar(128) NOT NULL,
  [re_codvariable] varchar(128) NOT NULL,
  [re_descripcion] varchar,
  [re_operador] varchar,
  [re_valor_eval] varchar,
  [re_tipo_valor] varchar,
  [re_mensaje] varchar,
  PRIMARY KEY ([re_proceso], [re_codvariable])
);

CREATE TABLE [EPResultadoCIC] (
  [rc_incidente] varchar(128) NOT NULL,
  [rc_tabla] varchar(128) NOT NULL,
  [rc_llave_registro] varchar(128) NOT NULL,
  [rc_solicitud] varchar,
  [rc_proceso] varchar,
  [rc_identificacion] varchar,
  [rc_resultado] varchar,
  PRIMARY KEY ([rc_incidente], [rc_tabla], [rc_llave_registro])
);

CREATE TABLE [EscenarioCuotaCotizacion] (
  [IdCotizacion] int NOT NULL,
  PRIMARY KEY ([IdCotizacion])
);

CREATE TABLE [EstadoCivil] (
  [IdEstadoCivil] char(3) NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdEstadoCivil])
);

CREATE TABLE [EstiloVehiculo] (
  [IdEstiloVehiculo] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdEstiloVehiculo])
);

CREATE TABLE [EstratoSocial] (
  [IdEstratoSocial] char(128) NOT NULL,
  [LimiteInferior] decimal(19,4),
  [LimiteSuperior] decimal(19,4),
  PRIMARY KEY ([IdEstratoSocial])
);

CREATE TABLE [Etapas] (
  [IdEtapa] int NOT NULL,
  [IdProceso] int NOT NULL,
  [DescripcionEtapa] varchar,
  PRIMARY KEY ([IdEtapa])
);

CREATE TABLE [Excepciones] (
  [IdExcepcion] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdExcepcion])
);

CREATE TABLE [ExperienciaNegocio] (
  [IdExperienciaNegocio] int NOT NULL,
  [Descripcion] varchar,
  PRIMARY KEY ([IdExperienciaNegocio])
);

CREATE TABLE [FormaDesembolso] (
  [IdFormaDesembolso] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdSucursal] int,
  [IdCuentaAgencia] int,
  [FormaDesembolso1] varchar,
  [Beneficiario] varchar,
  [Monto] decimal(18,2),
  [Comision] varchar,
  [SegVida] char(128),
  [SegDesempleo] char(128),
  [ValorInicial] varchar,
  [TipoRegistro] char(128),
  [SecCobis] nvarchar,
  [XmlCobis] nvarchar,
  PRIMARY KEY ([IdFormaDesembolso])
);

CREATE TABLE [FormaPago] (
  [IdFormaPago] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdFormaPago])
);

CREATE TABLE [Garantia] (
  [IdGarantia] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdCarroceriaVehiculo] int,
  [IdCategoriaVehiculo] int,
  [IdTipoCombustible] int,
  [IdTipoTraccion] int,
  [IdTipoTransmision] int,
  [Placa] varchar,
  [Chasis] varchar,
  [Motor] varchar,
  [Color] varchar,
  [Capacidad] int,
  [Cilindrada] int,
  [NumCilindros] nvarchar,
  [PesoNeto] decimal(18,2),
  [Kilometraje] nvarchar,
  [FechaVehSaleAgencia] datetime,
  [InscritoANombre] varchar,
  [ConductorHabitual_IdTipoIdentificacion] int,
  [ConductorHabitual_Identificacion] varchar,
  [ConductorHabitual_Nombre] varchar,
  PRIMARY KEY ([IdGarantia])
);

CREATE TABLE [Genero] (
  [IdGenero] char(3) NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdGenero])
);

CREATE TABLE [HistorialDecision] (
  [IdHistorialDecision] int NOT NULL,
  [IdSolicitud] int,
  [IdEtapa] int NOT NULL,
  [IdDecision] int,
  [IdMotivo] int,
  [UsuarioFirma] varchar,
  PRIMARY KEY ([IdHistorialDecision])
);

CREATE TABLE [IncrementoTasa] (
  [de_proceso] varchar(128) NOT NULL,
  [it_co_tasa] varchar(128) NOT NULL,
  PRIMARY KEY ([de_proceso], [it_co_tasa])
);

CREATE TABLE [InformacionIngresosCliente] (
  [IdCliente] int NOT NULL,
  [SalarioBrutoCol] decimal(19,4),
  [SalarioBrutoDol] decimal(19,4),
  [SalarioNetoCol] decimal(19,4),
  [SalarioNetoDol] decimal(19,4),
  [VariableBrutoCol] decimal(19,4),
  [VariableBrutoDol] decimal(19,4),
  [VariableNetoCol] decimal(19,4),
  [VariableNetoDol] decimal(19,4),
  [OffShoreNetoCol] decimal(19,4),
  [OffShoreNetoDol] decimal(19,4),
  [OtrosNetoCol] decimal(19,4),
  [OtrosNetoDol] decimal(19,4),
  [EstratoSocial] char(128),
  [Concepto] varchar,
  [RubrosModeloSalario] nvarchar,
  PRIMARY KEY ([IdCliente])
);

CREATE TABLE [InformacionLaboralCliente] (
  [IdInfoLaboral] int NOT NULL,
  [IdCliente] int NOT NULL,
  [IdFuenteIngreso] char(5),
  [IdTipoEmpleador] int NOT NULL,
  [IdPuestoActual] nvarchar(128),
  [NombreEmpresa] varchar,
  [ActividadEmpresa] varchar,
  [CedulaJuridica] varchar,
  [CodContador] varchar,
  [CodEmpPlanilla] varchar,
  [DesEmpPlanilla] varchar,
  [FeIngreso] datetime,
  [EsEmpleoActual] bit NOT NULL,
  [Valido] bit,
  [Secuencial] int,
  PRIMARY KEY ([IdInfoLaboral])
);

CREATE TABLE [IngresoRequerido] (
  [IdProgramaCrediticio] int NOT NULL,
  [IdProgramaCrediticioCondiciones] int NOT NULL,
  [IdMoneda] int NOT NULL,
  [IdFuenteIngreso] char(5) NOT NULL,
  [IngresoMinColones] decimal(19,4) NOT NULL,
  [PorcMultiplicadorCol] decimal(18,2) NOT NULL,
  [PorcMultiplicadorDol] decimal(18,2) NOT NULL,
  [Estado] bit,
  PRIMARY KEY ([IdProgramaCrediticio])
);

CREATE TABLE [MantenimientoCatalogos] (
  [Catalogo] varchar(128) NOT NULL,
  [Vista] varchar,
  [Estado] bit,
  PRIMARY KEY ([Catalogo])
);

CREATE TABLE [MarcaVehiculo] (
  [IdMarcaVehiculo] int NOT NULL,
  [IdAgenciaVehiculo] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdMarcaVehiculo])
);

CREATE TABLE [Moneda] (
  [IdMoneda] int NOT NULL,
  [Descripcion] varchar(30),
  [IdPais] int,
  [Simbolo] char(5),
  [Nemonico] char(5),
  [DefaultLocal] bit,
  [DefaultExtranjera] bit,
  [DefaultCredito] bit,
  [Estado] bit,
  PRIMARY KEY ([IdMoneda])
);

CREATE TABLE [Morosidad] (
  [IdMorosidad] char(5) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdMorosidad])
);

CREATE TABLE [Motivo] (
  [IdMotivo] int NOT NULL,
  [IdTipoMotivo] int,
  [Descripcion] varchar(250),
  [Estado] bit,
  PRIMARY KEY ([IdMotivo])
);

CREATE TABLE [MotivoRechazo] (
  [IdRechazo] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdRechazo])
);

CREATE TABLE [MotivoSolicitud] (
  [IdMotivoSolicitud] int NOT NULL,
  [IdMotivoSolicitudSec] int NOT NULL,
  [IdSolicitud] int,
  [IdMotivo] int,
  [Comentario] nvarchar(2000),
  [EtapaOrigen] varchar(50),
  [EtapaDestino] varchar(50),
  [UsuarioOrigen] varchar(50),
  [UsuarioDestino] varchar(50),
  [FeRegistro] datetime,
  [Estado] int,
  PRIMARY KEY ([IdMotivoSolicitud], [IdMotivoSolicitudSec])
);

CREATE TABLE [Nacionalidad] (
  [IdNacionalidad] int NOT NULL,
  [Pais] varchar(50),
  [Abreviatura] char(3),
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdNacionalidad])
);

CREATE TABLE [NivelEducacion] (
  [IdNivelEducacion] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdNivelEducacion])
);

CREATE TABLE [NivelSocioEconomico] (
  [IdNivelSocioEconomico] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdNivelSocioEconomico])
);

CREATE TABLE [ParamCalculoNCP] (
  [IdParamCalculoNCP] integer PRIMARY KEY AUTOINCREMENT,
  [MinPorcEndeudamiento] decimal(18,2) NOT NULL,
  [MaxPorcEndeudamiento] decimal(18,2) NOT NULL,
  [IdCapacidadPago] char(5) NOT NULL,
  [Estado] bit NOT NULL
);

CREATE TABLE [ParamCalculoSeguro] (
  [IdParamCalculoSeguro] integer PRIMARY KEY AUTOINCREMENT,
  [IdAseguradora] int,
  [IdTipoVehiculo] int,
  [IdMoneda] int,
  [IdRubroSeguro] int,
  [IdFuenteIngreso] char(5),
  [EsColaborador] bit,
  [PorcSeguro] float,
  [PorcValActualVeh] float,
  [MontoValActualVeh] float,
  [PorcDesempleoA] float,
  [PorcDesempleoB] float,
  [Estado] bit,
  [ModoCalculo] int,
  [IdSubRubroSeguro] nvarchar(5),
  [IdCarroceriaVehiculo] int,
  [PorcDescuento] float,
  [PorcIVA] float,
  [PorcRecFraccionado] float,
  [PorcSeguro2] float,
  [PorcSeguro3] float,
  [UG] float
);

CREATE TABLE [ParamDeduccionFormalizaPrenda] (
  [IdParamDeduccion] int NOT NULL,
  [IdTipoDeduccion] int,
  [Descripcion] varchar(50),
  [IdTipoVehiculo] int,
  [Monto] decimal(18,2),
  [Porcentaje] decimal(18,2),
  [Estado] bit,
  PRIMARY KEY ([IdParamDeduccion])
);

CREATE TABLE [ParamDeduccionFormalizaPrendaTimbre] (
  [IdParamTimbre] int NOT NULL,
  [Descripcion] nvarchar(50),
  [TipoCalculo] char(1),
  [Nemonico] char(5),
  [Monto] decimal(18,2),
  [Porcentaje] decimal(18,2),
  [Estado] bit,
  PRIMARY KEY ([IdParamTimbre])
);

CREATE TABLE [ParamMaximoEndeudamientoNCP] (
  [IdParamMaximoEndeudamientoNCP] integer PRIMARY KEY AUTOINCREMENT,
  [Proceso] varchar(50) NOT NULL,
  [IdMoneda] int NOT NULL,
  [MinIngresoNeto] decimal(19,4) NOT NULL,
  [MaxIngresoNeto] decimal(19,4) NOT NULL,
  [PorcEndeudamiento] decimal(18,2) NOT NULL,
  [Estado] bit NOT NULL
);

CREATE TABLE [PeriodoCredito] (
  [IdPeriodoCredito] int NOT NULL,
  [Meses] int,
  [Estado] int NOT NULL,
  PRIMARY KEY ([IdPeriodoCredito])
);

CREATE TABLE [PeriodoGracia] (
  [IdPeriodoGracia] int NOT NULL,
  [Meses] int,
  [Estado] int NOT NULL,
  PRIMARY KEY ([IdPeriodoGracia])
);

CREATE TABLE [PeriodoReajuste] (
  [IdPeriodoReajuste] char(2) NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdPeriodoReajuste])
);

CREATE TABLE [PosicionActivos] (
  [IdPosicionActivos] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [TipoOperacion] varchar,
  [NumOperacion] varchar,
  [Moneda] char(128),
  [MontoOriginal] decimal(18,2),
  [SaldoActual] decimal(18,2),
  [CuotaActual] decimal(18,2),
  [DiasMora] decimal(18,2),
  [FeInicio] varchar,
  [FeVencimiento] varchar,
  [Estado] char(128),
  PRIMARY KEY ([IdPosicionActivos])
);

CREATE TABLE [PosicionPasivos] (
  [IdPosicionPasivos] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [CoTipocuenta] varchar,
  [TipoCuenta] varchar,
  [NumCuenta] varchar,
  [Moneda] char(128),
  [SaldoPromedio] decimal(18,2),
  [Disponible] decimal(18,2),
  [CreditoPromedio] decimal(18,2),
  [DebitosPromedio] decimal(18,2),
  [FeInicio] varchar,
  PRIMARY KEY ([IdPosicionPasivos])
);

CREATE TABLE [PosicionTarjetas] (
  [IdPosicionTarjetas] int NOT NULL,
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [TitularTarjeta] varchar,
  [Moneda] char(128),
  [LimiteCredito] varchar,
  [Saldo] varchar,
  [PagoMinimo] varchar,
  [MontoUltimoPago] varchar,
  [ClasificacionPago] varchar,
  [Estado] char(128),
  [DiasAtraso] int,
  [FeApertura] varchar,
  [FeUltimoPago] varchar,
  PRIMARY KEY ([IdPosicionTarjetas])
);

CREATE TABLE [Procesos] (
  [IdProceso] int NOT NULL,
  [NombreProceso] varchar,
  PRIMARY KEY ([IdProceso])
);

CREATE TABLE [Profesion] (
  [IdProfesion] nvarchar(5) NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdProfesion])
);

CREATE TABLE [ProgramaCrediticio] (
  [IdProgramaCrediticio] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdProgramaCrediticio])
);

CREATE TABLE [ProgramaCrediticioCondiciones] (
  [IdProgramaCrediticioCondiciones] int NOT NULL,
  [IdProgramaCrediticio] int NOT NULL,
  [IdCampanna] int NOT NULL,
  [IdMoneda] int NOT NULL,
  [IdTipoVehiculo] int NOT NULL,
  [IdAnnoVehiculo] int NOT NULL,
  [IdTipoGracia] int NOT NULL,
  [PorcComision] decimal(18,2),
  [PorcPrimaMinima] decimal(18,2),
  [PorcIngresoMinReq] decimal(18,2),
  [PeriodoMesesCredito] int,
  [PeriodoMesesGracia] int,
  [Promocion] nvarchar,
  [EsColaborador] bit,
  [AplicaCompraTasa] bit,
  [PorcCompraTasa] decimal(18,2),
  [Estado] bit,
  PRIMARY KEY ([IdProgramaCrediticioCondiciones])
);

CREATE TABLE [ProgramaCrediticioCondicionesTasa] (
  [IdProgramaCrediticioCondicionesTasa] int NOT NULL,
  [IdProgramaCrediticioCondiciones] int NOT NULL,
  [IdTipoTasa] int,
  [IdTipoTasaReferencia] int,
  [IdPeriodoReajuste] char(2),
  [Periodo] int,
  [PlazoMeses] int,
  [TasaReferencia] decimal(18,2),
  [Spread] decimal(18,2),
  [TasaMinima] decimal(18,2),
  [Estado] bit,
  PRIMARY KEY ([IdProgramaCrediticioCondicionesTasa])
);

CREATE TABLE [PropositoCredito] (
  [IdPropositoCredito] int NOT NULL,
  [Descripcion] varchar,
  [IdActividadEconomica] varchar,
  [IdDestino] varchar,
  [IdNaturalezaGasto] varchar,
  [IdOrigenRecursos] varchar,
  PRIMARY KEY ([IdPropositoCredito])
);

CREATE TABLE [Provincia] (
  [IdProvincia] int NOT NULL,
  [Descripcion] varchar,
  PRIMARY KEY ([IdProvincia])
);

CREATE TABLE [PuestoActual] (
  [IdPuestoActual] nvarchar(128) NOT NULL,
  [Descripcion] varchar,
  PRIMARY KEY ([IdPuestoActual])
);

CREATE TABLE [Recomendacion] (
  [IdRecomendacion] int NOT NULL,
  [Descripcion] varchar,
  [Estado] bit,
  PRIMARY KEY ([IdRecomendacion])
);

CREATE TABLE [RolUsuario] (
  [Usuario] char(128) NOT NULL,
  PRIMARY KEY ([Usuario])
);

CREATE TABLE [RubroSeguro] (
  [IdRubroSeguro] int NOT NULL,
  [IdAseguradora] int NOT NULL,
  [IdTipoRubroSeguro] int NOT NULL,
  [Rubro] varchar,
  [Descripcion] varchar,
  [Default] bit NOT NULL,
  [Estado] bit,
  PRIMARY KEY ([IdRubroSeguro])
);

CREATE TABLE [SegurosCotizacion] (
  [IdCotizacion] int NOT NULL,
  [IdRubroSeguro] int NOT NULL,
  [IdAgenteSeguro] int,
  [Monto] decimal(18,2),
  [MontoAnterior] decimal(18,2),
  PRIMARY KEY ([IdCotizacion], [IdRubroSeguro])
);

CREATE TABLE [SegurosCotizacionDesglose] (
  [IdSegurosCotizacionDesglose] integer PRIMARY KEY AUTOINCREMENT,
  [IdCotizacion] int NOT NULL,
  [IdRubroSeguro] int NOT NULL,
  [IdSubRubroSeguro] nvarchar(5) NOT NULL,
  [MontoPrimaNetaAnual] float NOT NULL,
  [MontoDescuentoAnual] float NOT NULL,
  [MontoRecargoPagoFraccionado] float NOT NULL,
  [MontoIVAAnual] float NOT NULL,
  [MontoPrimaTotalAnual] float NOT NULL,
  [MontoPrimaTotalMensual] float NOT NULL
);

CREATE TABLE [SensibilizacionOperacion] (
  [so_proceso] varchar(128) NOT NULL,
  [so_identificacion] varchar(128) NOT NULL,
  [so_id_operacion] varchar(128) NOT NULL,
  [so_producto] varchar,
  [so_estado] char(128),
  PRIMARY KEY ([so_proceso], [so_identificacion], [so_id_operacion])
);

CREATE TABLE [SensibilizacionResumen] (
  [sr_incidente] int NOT NULL,
  [sr_solicitud] int NOT NULL,
  [sr_proceso] varchar(30) NOT NULL,
  [sr_idcliente] int NOT NULL,
  [sr_identificacion] varchar(30) NOT NULL,
  [sr_co_moneda] int NOT NULL,
  [sr_cuota_esc_normal] float,
  [sr_cuota_esc_leve] float,
  [sr_cuota_esc_moderado] float,
  [sr_cuota_esc_severo] float,
  [sr_endeuda_esc_normal] float,
  [sr_endeuda_esc_leve] float,
  [sr_endeuda_esc_moderado] float,
  [sr_endeuda_esc_severo] float,
  PRIMARY KEY ([sr_incidente], [sr_solicitud], [sr_proceso], [sr_idcliente], [sr_identificacion], [sr_co_moneda])
);

CREATE TABLE [SensibilizacionSolicitud] (
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [ss_incidente] int,
  [ss_identificacion] varchar(30),
  [ss_tipocliente] bit NOT NULL,
  [ss_tipocambio] varchar(20),
  [ss_esc1_cuota] varchar(20),
  [ss_esc1_ingresosnetos] varchar(20),
  [ss_esc1_cuotaingreso] varchar(20),
  [ss_esc1_endeudamiento] varchar(20),
  [ss_esc1_tasa] varchar(20),
  [ss_esc1_tipocambio_esp] varchar(20),
  [ss_esc2_cuota] varchar(20),
  [ss_esc2_ingresosnetos] varchar(20),
  [ss_esc2_cuotaingreso] varchar(20),
  [ss_esc2_endeudamiento] varchar(20),
  [ss_esc2_tasa] varchar(20),
  [ss_esc2_tipocambio_esp] varchar(20),
  [ss_esc3_cuota] varchar(20),
  [ss_esc3_ingresosnetos] varchar(20),
  [ss_esc3_cuotaingreso] varchar(20),
  [ss_esc3_endeudamiento] varchar(20),
  [ss_esc3_tasa] varchar(20),
  [ss_esc3_tipocambio_esp] varchar(20),
  [ss_proceso] varchar(50),
  PRIMARY KEY ([IdSolicitud], [IdCliente])
);

CREATE TABLE [SituacionActual] (
  [IdSituacionActual] int NOT NULL,
  [IdSolicitud] int,
  [IdCliente] int,
  [Incidente] int,
  [Proceso] nchar(48),
  [Identificacion] varchar(30),
  [EsDeudor] bit,
  [Estado] char(1),
  [IdOperacion] varchar(30),
  [Moneda] varchar(50),
  [FecVencimiento] varchar(15),
  [TipoOperacion] varchar(50),
  [Condicion] varchar(50),
  [EstadoOperacion] varchar(50),
  [DiasAtraso] int,
  [EntidadAcreedora] varchar(50),
  [Saldo] varchar(20),
  [CuotasEquivalente] varchar(20),
  [MontoOriginal] varchar(20),
  [FecInicio] varchar(10),
  [MontoNoDesembolsado] varchar(50),
  [Cancela] int,
  [CuotaPrincipal] decimal(18,2),
  [CuotaIntereses] decimal(18,2),
  [TipoTasa] varchar(50),
  [TasaNominal] decimal(18,2),
  [DTI_MiniEndeudamiento] decimal(18,2),
  PRIMARY KEY ([IdSituacionActual])
);

CREATE TABLE [SituacionFinal] (
  [IdSituacionFinal] integer PRIMARY KEY AUTOINCREMENT,
  [LlaveTabla] int,
  [IdSolicitud] int,
  [IdCliente] int,
  [Incidente] int,
  [Proceso] nvarchar(48),
  [Identificacion] varchar(30),
  [EsDeudor] bit,
  [Estado] char(1),
  [IdOperacion] varchar(30),
  [Moneda] varchar(50),
  [FeVencimiento] varchar(15),
  [TipoOperacion] varchar(50),
  [Condicion] varchar(50),
  [EstadoOperacion] varchar(50),
  [DiasAtraso] int,
  [EntidadAcreedora] varchar(50),
  [Saldo] float,
  [CuotasEquivalente] float,
  [MontoOriginal] float,
  [FeInicio] varchar(10),
  [MotivoLiquidacion] varchar(100),
  [AtrasoMaximo] float,
  [AtrasoMedio] float,
  [CategoriaOperacion] varchar(50),
  [PeriodoReportado] varchar(30),
  [MesesReportados] int,
  [Ponderador] float,
  [StatusTabla] char(1),
  [FechaRegistro] datetime
);

CREATE TABLE [SituacionHistorica] (
  [IdSituacionHistorica] int NOT NULL,
  [IdSolicitud] int,
  [IdCliente] int,
  [Incidente] int,
  [Proceso] nchar(48),
  [Identificacion] varchar(30),
  [EsDeudor] bit,
  [Estado] char(1),
  [IdOperacion] varchar(30),
  [FecVencimiento] varchar(10),
  [EstadoOperacion] varchar(100),
  [MotivoLiquidacion] varchar(100),
  [AtrasoMaximo] varchar(50),
  [AtrasoMedio] varchar(50),
  [CategoriaOperacion] varchar(100),
  [PeriodoReportado] varchar(30),
  [MesesReportados] int,
  [EntidadAcreedora] varchar(50),
  [Ponderador] varchar(50),
  PRIMARY KEY ([IdSituacionHistorica])
);

CREATE TABLE [Solicitante] (
  [IdSolicitud] int NOT NULL,
  [IdCliente] int NOT NULL,
  [IdTipoSolicitante] int NOT NULL,
  [EsPrincipal] bit,
  PRIMARY KEY ([IdSolicitud], [IdCliente], [IdTipoSolicitante])
);

CREATE TABLE [Solicitud] (
  [IdSolicitud] int NOT NULL,
  [Incidente] int,
  [Proceso] nchar(48),
  [IdCotizacion] int,
  [ConCodeudor] bit,
  [ConFiador] bit,
  [IdSucursal] int,
  [TelSucursal] varchar(50),
  [FaxSucursal] varchar(50),
  [IdPropositoCredito] int,
  [AplicaIntegracionConCartera] bit,
  PRIMARY KEY ([IdSolicitud])
);

CREATE TABLE [SubAgenciaVehiculo] (
  [IdSubAgenciaVehiculo] int NOT NULL,
  [IdAgenciaVehiculo] int,
  [Descripcion] varchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdSubAgenciaVehiculo])
);

CREATE TABLE [SubRubroSeguro] (
  [IdSubRubroSeguro] nvarchar(5) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdSubRubroSeguro])
);

CREATE TABLE [Sucursal] (
  [IdSucursal] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdSucursal])
);

CREATE TABLE [TelefonoCliente] (
  [IdTelefono] int NOT NULL,
  [IdCliente] int NOT NULL,
  [IdTipoTelefono] char(3),
  [Secuencial] int,
  [CodigoArea] varchar(10),
  [Telefono] varchar(50),
  [Extension] varchar(10),
  PRIMARY KEY ([IdTelefono], [IdCliente])
);

CREATE TABLE [TipoCliente] (
  [IdTipoCliente] int NOT NULL,
  [Descripcion] varchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdTipoCliente])
);

CREATE TABLE [TipoCombustible] (
  [IdTipoCombustible] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoCombustible])
);

CREATE TABLE [TipoCuenta] (
  [IdTipoCuenta] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoCuenta])
);

CREATE TABLE [TipoDireccion] (
  [IdTipoDireccion] char(3) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoDireccion])
);

CREATE TABLE [TipoEmail] (
  [IdTipoEmail] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoEmail])
);

CREATE TABLE [TipoEmpleador] (
  [IdTipoEmpleador] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoEmpleador])
);

CREATE TABLE [TipoEnvioCuenta] (
  [IdTipoEnvioCuenta] char(2) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoEnvioCuenta])
);

CREATE TABLE [TipoFormaDesembolso] (
  [IdTipoFormaDesembolso] varchar(10) NOT NULL,
  [Descripcion] varchar(50),
  [IdMoneda] int NOT NULL,
  [Tipo] nchar(3),
  [Estado] bit,
  PRIMARY KEY ([IdTipoFormaDesembolso])
);

CREATE TABLE [TipoFuenteIngreso] (
  [IdFuenteIngreso] char(5) NOT NULL,
  [Descripcion] varchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdFuenteIngreso])
);

CREATE TABLE [TipoFuncionalidadCuenta] (
  [IdTipoFuncionalidadCuenta] int NOT NULL,
  [Descripcion] varchar(200),
  [Estado] bit NOT NULL,
  PRIMARY KEY ([IdTipoFuncionalidadCuenta])
);

CREATE TABLE [TipoGracia] (
  [IdTipoGracia] int NOT NULL,
  [Descripcion] nvarchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoGracia])
);

CREATE TABLE [TipoIdentificacion] (
  [IdTipoIdentificacion] int NOT NULL,
  [Descripcion] varchar(100),
  [CodCobis] varchar(10),
  [CodBolivar] varchar(10),
  [Estado] bit,
  PRIMARY KEY ([IdTipoIdentificacion])
);

CREATE TABLE [TipoMotivo] (
  [IdTipoMotivo] int NOT NULL,
  [Descripcion] varchar(100),
  [Estado] bit,
  PRIMARY KEY ([IdTipoMotivo])
);

CREATE TABLE [TipoRubroSeguro] (
  [IdTipoRubroSeguro] int NOT NULL,
  [Descripcion] varchar(50) NOT NULL,
  [Estado] bit NOT NULL,
  [Requerido] bit NOT NULL,
  PRIMARY KEY ([IdTipoRubroSeguro])
);

CREATE TABLE [TipoSolicitante] (
  [IdTipoSolicitante] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoSolicitante])
);

CREATE TABLE [TipoTasa] (
  [IdTipoTasa] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoTasa])
);

CREATE TABLE [TipoTasaReferencia] (
  [IdTipoTasaReferencia] int NOT NULL,
  [Nemonico] nvarchar(10),
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoTasaReferencia])
);

CREATE TABLE [TipoTelefono] (
  [IdTipoTelefono] char(3) NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoTelefono])
);

CREATE TABLE [TipoTraccion] (
  [IdTipoTraccion] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoTraccion])
);

CREATE TABLE [TipoTransmision] (
  [IdTipoTransmision] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoTransmision])
);

CREATE TABLE [TipoVehiculo] (
  [IdTipoVehiculo] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdTipoVehiculo])
);

CREATE TABLE [UsoVehiculo] (
  [IdUsoVehiculo] int NOT NULL,
  [Descripcion] varchar(50),
  [Estado] bit,
  PRIMARY KEY ([IdUsoVehiculo])
);

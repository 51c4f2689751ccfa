-- Seed rows of the Prendario database: the smallest set of catalogue and process rows the programs read.
INSERT INTO [Moneda] ([IdMoneda], [Descripcion], [Simbolo], [Nemonico], [DefaultLocal], [DefaultExtranjera], [DefaultCredito], [Estado]) VALUES
  (0, 'COLONES', '¢', 'CRC', 1, 0, 1, 1),
  (1, 'DOLARES', '$', 'USD', 0, 1, 0, 1);
INSERT INTO [TipoSolicitante] ([IdTipoSolicitante], [Descripcion], [Estado]) VALUES
  (1, 'DEUDOR', 1), (2, 'CODEUDOR', 1), (3, 'FIADOR', 1), (4, 'FIADOR JURIDICO', 1),
  (5, 'ASEGURADO DEUDOR', 1), (6, 'ASEGURADO CODEUDOR', 1), (7, 'ASEGURADO OTRO', 1);
-- 001 ModuloMantenimiento: the catalogue menu (Vista is the page, Controller/Action) and the rows its drop-down lists offer.
INSERT INTO [MantenimientoCatalogos] ([Catalogo], [Vista], [Estado]) VALUES
  ('Agencias de vehículos', 'AgenciaVehiculo/AgenciaVehiculo', 1),
  ('Marcas de vehículos', 'AgenciaVehiculo/MarcaVehiculo', 1),
  ('Agentes de seguros', 'AgenteSeguro/AgenteSeguro', 1),
  ('Años de vehículo', 'AnnoVehiculo/AnnoVehiculo', 1),
  ('Campañas', 'Campanna/Campanna', 1),
  ('Carrocerías de vehículo', 'CarroceriaVehiculo/CarroceriaVehiculo', 1),
  ('Categorías de vehículo', 'CategoriaVehiculo/CategoriaVehiculo', 1),
  ('Condiciones de formalización', 'CondicionesFormalizacion/CondicionesFormalizacion', 1),
  ('Correos de agencia', 'CorreoAgencia/CorreoAgencia', 1),
  ('Cuentas de agencia', 'CuentaAgencia/CuentaAgencia', 1),
  ('Estilos de vehículo', 'Estilo/Estilo', 1),
  ('Excepciones', 'Excepciones/Excepciones', 1),
  ('Formas de pago', 'FormaPago/FormaPago', 1),
  ('Monedas', 'Moneda/Moneda', 1),
  ('Motivos', 'Motivo/Motivo', 1),
  ('Profesiones', 'Profesion/Profesion', 1),
  ('Programas crediticios', 'ProgramaCrediticio/ProgramaCrediticio', 1),
  ('Condiciones de programas crediticios', 'ProgramaCrediticio/ProgramaCrediticioCondiciones', 1),
  ('Tasas de condiciones de programas', 'ProgramaCrediticio/ProgramaCrediticioCondicionesTasa', 1),
  ('Sub agencias de vehículos', 'SubAgenciaVehiculo/SubAgenciaVehiculo', 1),
  ('Sucursales', 'Sucursal/Sucursal', 1),
  ('Tipos de cuenta', 'TipoCuenta/TipoCuenta', 1),
  ('Tipos de fuente de ingreso', 'TipoFuenteIngreso/TipoFuenteIngreso', 1),
  ('Tipos de vehículo', 'TipoVehiculo/TipoVehiculo', 1),
  ('Usos de vehículo', 'UsoVehiculo/UsoVehiculo', 1);
INSERT INTO [Aseguradora] ([IdAseguradora], [Descripcion], [Estado]) VALUES
  (1, 'INS', 1), (2, 'MAPFRE', 1), (3, 'OTRA', 1), (4, 'DS', 1);
INSERT INTO [AgenciaVehiculo] ([IdAgenciaVehiculo], [Descripcion], [Estado]) VALUES
  (1, 'AUTOS DEL CENTRO', 1), (2, 'MOTORES DEL OESTE', 1);
INSERT INTO [SubAgenciaVehiculo] ([IdSubAgenciaVehiculo], [IdAgenciaVehiculo], [Descripcion], [Estado]) VALUES
  (1, 1, 'AUTOS DEL CENTRO SAN JOSE', 1), (2, 2, 'MOTORES DEL OESTE ESCAZU', 1);
INSERT INTO [TipoMotivo] ([IdTipoMotivo], [Descripcion], [Estado]) VALUES
  (1, 'RECHAZO', 1), (2, 'DEVOLUCION', 1);
INSERT INTO [TipoFuncionalidadCuenta] ([IdTipoFuncionalidadCuenta], [Descripcion], [Estado]) VALUES
  (1, 'SIN DEFINIR', 1), (2, 'CUENTA POLIZA VEHICULO', 1);
INSERT INTO [Campanna] ([IdCampanna], [Descripcion], [Estado]) VALUES
  (1, 'SIN CAMPAÑA', 1);
INSERT INTO [TipoVehiculo] ([IdTipoVehiculo], [Descripcion], [Estado]) VALUES
  (0, 'USADO', 1), (1, 'NUEVO', 1);
INSERT INTO [AnnoVehiculo] ([IdAnnoVehiculo], [Descripcion], [Estado]) VALUES
  (1, '2025', 1), (2, '2026', 1);
INSERT INTO [TipoGracia] ([IdTipoGracia], [Descripcion], [Estado]) VALUES
  (0, 'NO APLICA', 1), (1, 'EN INTERES', 1), (2, 'EN CAPITAL', 1), (3, 'EN SEGURO AUTO', 1),
  (4, 'EN INTERES Y CAPITAL', 1), (5, 'EN INTERES, CAPITAL Y SEGURO AUTO', 1);
INSERT INTO [PeriodoCredito] ([IdPeriodoCredito], [Meses], [Estado]) VALUES
  (1, 12, 1), (2, 24, 1), (3, 36, 1), (4, 48, 1), (5, 60, 1), (6, 72, 1), (7, 84, 1);
INSERT INTO [PeriodoGracia] ([IdPeriodoGracia], [Meses], [Estado]) VALUES
  (1, 0, 1), (2, 3, 1), (3, 6, 1);
INSERT INTO [TipoTasa] ([IdTipoTasa], [Descripcion], [Estado]) VALUES
  (1, 'FIJA', 1), (2, 'VARIABLE', 1);
INSERT INTO [TipoTasaReferencia] ([IdTipoTasaReferencia], [Nemonico], [Descripcion], [Estado]) VALUES
  (1, 'TBP', 'TBP', 1), (2, 'LIBOR', 'LIBOR', 1);
INSERT INTO [PeriodoReajuste] ([IdPeriodoReajuste], [Descripcion], [Estado]) VALUES
  ('A', 'ANUAL', 1), ('M', 'MENSUAL', 1), ('S', 'SEMESTRAL', 1), ('T', 'TRIMESTRAL', 1);
-- [4/9] 003 BPM flow (P1-P3): the process and its stages (GlobalAPI.Enviar keeps the decision history by stage; stage 1
-- is the quote), the decisions (ids of Commons/EnumDecision.cs and stubs/Ultimus/Data/Rules.xml), the decisions offered
-- per stage and group (groups of stubs/Ultimus/Data/Users.xml) and the reasons by type (GlobalAPI.ObtenerMotivo).
INSERT OR IGNORE INTO [Procesos] ([IdProceso], [NombreProceso]) VALUES (1, 'PrestamoPrendario');
INSERT OR IGNORE INTO [Etapas] ([IdEtapa], [IdProceso], [DescripcionEtapa]) VALUES
  (1, 1, 'AU_Cotiza'), (2, 1, 'AU_Aprobacion_1'), (3, 1, 'AU_Aprobacion_2'), (4, 1, 'AU_Informa'), (5, 1, 'AU_Seguros'),
  (6, 1, 'AU_Vb_Modif_Caratula'), (7, 1, 'AU_Vb_Aprob_Caratula'), (8, 1, 'AU_Crear_Oper'), (9, 1, 'AU_Firma_Doc'),
  (10, 1, 'AU_Liquidacion');
INSERT OR IGNORE INTO [Decision] ([IdDecision], [Descripcion]) VALUES
  (1, 'APROBAR'), (2, 'RECHAZAR'), (3, 'RECOMIENDA'), (4, 'NO RECOMIENDA'), (5, 'IR A MODIFICACION DE CARATULA'),
  (6, 'IR A SEGUROS'), (7, 'IR A INFORMA'), (8, 'IR A CREAR OPERACION'), (9, 'IR A FIRMA DE DOCUMENTOS'),
  (10, 'IR A LIQUIDACION'), (11, 'IR A FIN'), (12, 'IR A APROBACION 1'), (13, 'IR A APROBACION 2'), (14, 'IR A COTIZACION');
INSERT OR IGNORE INTO [DecisionPorEtapa] ([IdDecisionPorEtapa], [IdDecision], [Proceso], [Etapa], [GrupoIn], [GrupoNotIn]) VALUES
  (1, 1, 'PrestamoPrendario', 'AU_Aprobacion_1', 'Aprobadores1', NULL),
  (2, 2, 'PrestamoPrendario', 'AU_Aprobacion_1', 'Aprobadores1', NULL),
  (3, 3, 'PrestamoPrendario', 'AU_Aprobacion_1', 'Analistas', NULL),
  (4, 4, 'PrestamoPrendario', 'AU_Aprobacion_1', 'Analistas', NULL),
  (5, 13, 'PrestamoPrendario', 'AU_Aprobacion_1', 'Aprobadores1', 'Aprobadores2'),
  (6, 14, 'PrestamoPrendario', 'AU_Aprobacion_1', NULL, NULL),
  (7, 1, 'PrestamoPrendario', 'AU_Aprobacion_2', 'Aprobadores2', NULL),
  (8, 2, 'PrestamoPrendario', 'AU_Aprobacion_2', 'Aprobadores2', NULL),
  (9, 12, 'PrestamoPrendario', 'AU_Aprobacion_2', 'Aprobadores2', NULL),
  (10, 14, 'PrestamoPrendario', 'AU_Aprobacion_2', NULL, NULL),
  (11, 6, 'PrestamoPrendario', 'AU_Informa', 'Analistas', NULL),
  (12, 12, 'PrestamoPrendario', 'AU_Informa', 'Analistas', NULL),
  (13, 13, 'PrestamoPrendario', 'AU_Informa', 'Analistas', NULL),
  (14, 14, 'PrestamoPrendario', 'AU_Informa', 'Analistas', NULL),
  (15, 2, 'PrestamoPrendario', 'AU_Informa', 'Analistas', NULL),
  (16, 1, 'PrestamoPrendario', 'AU_Seguros', 'Operaciones', NULL),
  (17, 5, 'PrestamoPrendario', 'AU_Seguros', 'Operaciones', NULL),
  (18, 7, 'PrestamoPrendario', 'AU_Seguros', 'Operaciones', NULL),
  (19, 2, 'PrestamoPrendario', 'AU_Seguros', 'Operaciones', NULL),
  (20, 1, 'PrestamoPrendario', 'AU_Vb_Modif_Caratula', 'Aprobadores1', NULL),
  (21, 6, 'PrestamoPrendario', 'AU_Vb_Modif_Caratula', 'Aprobadores1', NULL),
  (22, 2, 'PrestamoPrendario', 'AU_Vb_Modif_Caratula', 'Aprobadores1', NULL),
  (23, 1, 'PrestamoPrendario', 'AU_Vb_Aprob_Caratula', 'Operaciones', NULL),
  (24, 5, 'PrestamoPrendario', 'AU_Vb_Aprob_Caratula', 'Operaciones', NULL),
  (25, 6, 'PrestamoPrendario', 'AU_Vb_Aprob_Caratula', 'Operaciones', NULL),
  (26, 1, 'PrestamoPrendario', 'AU_Crear_Oper', 'Operaciones', NULL),
  (27, 7, 'PrestamoPrendario', 'AU_Crear_Oper', 'Operaciones', NULL),
  (28, 2, 'PrestamoPrendario', 'AU_Crear_Oper', 'Operaciones', NULL),
  (29, 10, 'PrestamoPrendario', 'AU_Firma_Doc', 'Operaciones', NULL),
  (30, 7, 'PrestamoPrendario', 'AU_Firma_Doc', 'Operaciones', NULL),
  (31, 8, 'PrestamoPrendario', 'AU_Firma_Doc', 'Operaciones', NULL),
  (32, 11, 'PrestamoPrendario', 'AU_Liquidacion', 'Operaciones', NULL),
  (33, 9, 'PrestamoPrendario', 'AU_Liquidacion', 'Operaciones', NULL);
INSERT OR IGNORE INTO [Motivo] ([IdMotivo], [IdTipoMotivo], [Descripcion], [Estado]) VALUES
  (1, 1, 'CAPACIDAD DE PAGO INSUFICIENTE', 1), (2, 1, 'HISTORIAL CREDITICIO DESFAVORABLE', 1),
  (3, 2, 'DOCUMENTACION INCOMPLETA', 1), (4, 2, 'DATOS DEL SOLICITANTE POR CORREGIR', 1);
-- [6/9] issue 7, P5-P7: the person, employment and debt-reference catalogues of the applicant pages.
INSERT OR IGNORE INTO [NivelEducacion] ([IdNivelEducacion], [Descripcion], [Estado]) VALUES
  (1, 'SIN ESTUDIOS', 1), (2, 'PRIMARIA COMPLETA', 1), (3, 'SECUNDARIA COMPLETA', 1), (4, 'TECNICO COMPLETO', 1),
  (5, 'UNIVERSITARIA COMPLETA', 1), (6, 'POSTGRADO COMPLETO', 1);
INSERT OR IGNORE INTO [EstadoCivil] ([IdEstadoCivil], [Descripcion], [Estado]) VALUES
  ('C', 'CASADO(A)', 1), ('D', 'DIVORCIADO(A)', 1), ('S', 'SOLTERO(A)', 1), ('U', 'UNION LIBRE', 1), ('V', 'VIUDO(A)', 1);
INSERT OR IGNORE INTO [CondicionVivienda] ([IdCondicionVivienda], [Descripcion], [Estado]) VALUES
  (1, 'PROPIA', 1), (2, 'ALQUILADA', 1), (3, 'FAMILIAR', 1), (4, 'OTRA', 1);
INSERT OR IGNORE INTO [Genero] ([IdGenero], [Descripcion], [Estado]) VALUES
  ('M', 'MASCULINO', 1), ('F', 'FEMENINO', 1), ('I', 'INDEFINIDO', 1);
INSERT OR IGNORE INTO [Provincia] ([IdProvincia], [Descripcion]) VALUES
  (1, 'SAN JOSE'), (2, 'ALAJUELA'), (3, 'CARTAGO'), (4, 'HEREDIA'), (5, 'GUANACASTE'), (6, 'PUNTARENAS'), (7, 'LIMON');
INSERT OR IGNORE INTO [Canton] ([IdCanton], [IdProvincia], [Descripcion], [Estado]) VALUES
  (101, 1, 'SAN JOSE', 1), (102, 1, 'ESCAZU', 1), (103, 1, 'DESAMPARADOS', 1), (201, 2, 'ALAJUELA', 1), (301, 3, 'CARTAGO', 1),
  (401, 4, 'HEREDIA', 1), (501, 5, 'LIBERIA', 1), (601, 6, 'PUNTARENAS', 1), (701, 7, 'LIMON', 1);
INSERT OR IGNORE INTO [Distrito] ([IdDistrito], [IdCanton], [Descripcion]) VALUES
  (1, 101, 'CARMEN'), (2, 101, 'MERCED'), (3, 101, 'HOSPITAL'), (1, 102, 'ESCAZU'), (2, 102, 'SAN ANTONIO'),
  (1, 103, 'DESAMPARADOS'), (1, 201, 'ALAJUELA'), (1, 301, 'ORIENTAL'), (1, 401, 'HEREDIA'), (1, 501, 'LIBERIA'),
  (1, 601, 'PUNTARENAS'), (1, 701, 'LIMON');
INSERT OR IGNORE INTO [Nacionalidad] ([IdNacionalidad], [Pais], [Abreviatura], [Descripcion], [Estado]) VALUES
  (1, 'COSTA RICA', 'CRI', 'COSTARRICENSE', 1), (2, 'NICARAGUA', 'NIC', 'NICARAGUENSE', 1), (3, 'PANAMA', 'PAN', 'PANAMEÑA', 1),
  (4, 'ESTADOS UNIDOS', 'USA', 'ESTADOUNIDENSE', 1), (5, 'COLOMBIA', 'COL', 'COLOMBIANA', 1);
INSERT OR IGNORE INTO [Profesion] ([IdProfesion], [Descripcion], [Estado]) VALUES
  ('1', 'ABOGADO', 1), ('2', 'ADMINISTRADOR', 1), ('3', 'CONTADOR', 1), ('4', 'INGENIERO', 1), ('5', 'MEDICO', 1),
  ('6', 'EDUCADOR', 1), ('7', 'COMERCIANTE', 1), ('99', 'OTRA', 1);
INSERT OR IGNORE INTO [TipoFuenteIngreso] ([IdFuenteIngreso], [Descripcion], [Estado]) VALUES
  ('AEPR', 'ASALARIADO EMPRESA PRIVADA', 1), ('AEPU', 'ASALARIADO EMPRESA PUBLICA', 1), ('INDN', 'NO PROFESIONAL INDEPENDIENTE', 1),
  ('INDP', 'PROFESIONAL INDEPENDIENTE', 1), ('MIXT', 'INGRESOS MIXTOS', 1), ('PENS', 'PENSIONADO', 1);
INSERT OR IGNORE INTO [TipoEmpleador] ([IdTipoEmpleador], [Descripcion], [Estado]) VALUES
  (1, 'PUBLICO', 1), (2, 'PRIVADO', 1), (3, 'INDEPENDIENTE', 1);
INSERT OR IGNORE INTO [PuestoActual] ([IdPuestoActual], [Descripcion]) VALUES
  ('1', 'GERENTE'), ('2', 'JEFATURA'), ('3', 'PROFESIONAL'), ('4', 'TECNICO'), ('21', 'ASISTENTE'), ('99', 'OTRO');
INSERT OR IGNORE INTO [ComportamientoPagoHistorico] ([IdComportamientoPagoHistorico], [Descripcion], [Estado]) VALUES
  ('ph1', 'NIVEL 1', 1), ('ph2', 'NIVEL 2', 1), ('ph3', 'NIVEL 3', 1);
-- [9/9] issue 10, P12-P14: branches, disbursement forms and the agency accounts they pay to (functionality 2: the
-- vehicle-policy account of each currency, where CreaOperacionAPI puts the auto insurance), the credit purpose of
-- Cartera.IdPropositoCredito, account types, statement delivery (CrearCuenta's DR/DL/ER/EL/FR/FL), payment forms and
-- the agencies' mail (EnviarDocumentoPrenda).
INSERT OR IGNORE INTO [Sucursal] ([IdSucursal], [Descripcion], [Estado]) VALUES
  (1, 'OFICINAS CENTRALES', 1), (2, 'ESCAZU', 1);
INSERT OR IGNORE INTO [TipoFormaDesembolso] ([IdTipoFormaDesembolso], [Descripcion], [IdMoneda], [Tipo], [Estado]) VALUES
  ('TRCOL', 'TRANSFERENCIA A CUENTA CORRIENTE', 0, 'CCO', 1), ('TRDOL', 'TRANSFERENCIA A CUENTA CORRIENTE', 1, 'CCO', 1),
  ('CKCOL', 'CHEQUE DE GERENCIA', 0, 'CHG', 1), ('CKDOL', 'CHEQUE DE GERENCIA', 1, 'CHG', 1);
INSERT OR IGNORE INTO [CuentaAgencia] ([IdCuentaAgencia], [IdMoneda], [IdTipoFuncionalidadCuenta], [NumCuenta], [TipoCuenta], [Descripcion], [Estado]) VALUES
  (1, 0, 1, '100-01-001-000001', 'CCO', 'AGENCIAS COLONES', 1), (2, 1, 1, '100-02-001-000002', 'CCO', 'AGENCIAS DOLARES', 1),
  (3, 0, 2, '100-01-009-000003', 'CCO', 'POLIZAS DE VEHICULO COLONES', 1), (4, 1, 2, '100-02-009-000004', 'CCO', 'POLIZAS DE VEHICULO DOLARES', 1),
  (5, 0, 1, '100-01-002-000005', 'CHG', 'CHEQUES DE GERENCIA COLONES', 1), (6, 1, 1, '100-02-002-000006', 'CHG', 'CHEQUES DE GERENCIA DOLARES', 1);
INSERT OR IGNORE INTO [PropositoCredito] ([IdPropositoCredito], [Descripcion], [IdActividadEconomica], [IdDestino], [IdNaturalezaGasto], [IdOrigenRecursos]) VALUES
  (1, 'COMPRA DE VEHICULO', '9001', '12', '1', '1');
INSERT OR IGNORE INTO [TipoCuenta] ([IdTipoCuenta], [Descripcion], [Estado]) VALUES
  (1, 'CUENTA DE AHORROS', 1), (2, 'CUENTA CORRIENTE', 1);
INSERT OR IGNORE INTO [TipoEnvioCuenta] ([IdTipoEnvioCuenta], [Descripcion], [Estado]) VALUES
  ('DR', 'DIRECCION DE RESIDENCIA', 1), ('DL', 'DIRECCION LABORAL', 1), ('ER', 'CORREO PERSONAL', 1),
  ('EL', 'CORREO LABORAL', 1), ('FR', 'FAX DE RESIDENCIA', 1), ('FL', 'FAX LABORAL', 1);
INSERT OR IGNORE INTO [FormaPago] ([IdFormaPago], [Descripcion], [Estado]) VALUES
  (1, 'DEBITO AUTOMATICO', 1), (2, 'VENTANILLA', 1);
INSERT OR IGNORE INTO [CorreoAgencia] ([IdCorreoAgencia], [Email], [Estado], [IdSubAgenciaVehiculo]) VALUES
  (1, 'ventas@autosdelcentro.example.com', 1, 1), (2, 'ventas@motoresdeloeste.example.com', 1, 2);
-- [7/9] issue 8, P8-P9: the approval catalogues (formalisation conditions, exceptions, recommendations, arrears and
-- payment capacity; capacity ids as InformaAPI.CapacidadPago maps them, the level is the digit the risk-category
-- service reads) and the risk categories of stubs/Servicios (CategoriaRiesgo setting), each with one level combination.
INSERT OR IGNORE INTO [CondicionesFormalizacion] ([IdCondicionesFormalizacion], [Descripcion], [Estado]) VALUES
  (1, 'PRESENTAR ORDEN PATRONAL ACTUALIZADA', 1), (2, 'PRESENTAR FACTURA PROFORMA DEL VEHICULO', 1),
  (3, 'PRESENTAR COMPROBANTE DE PAGO DE LA PRIMA', 1), (4, 'FIRMA DEL FIADOR EN LA FORMALIZACION', 1);
INSERT OR IGNORE INTO [Excepciones] ([IdExcepcion], [Descripcion], [Estado]) VALUES
  (1, 'PLAZO MAYOR AL DEL PROGRAMA', 1), (2, 'PRIMA MENOR A LA MINIMA', 1), (3, 'ENDEUDAMIENTO MAYOR AL PERMITIDO', 1);
INSERT OR IGNORE INTO [Recomendacion] ([IdRecomendacion], [Descripcion], [Estado]) VALUES
  (1, 'APROBAR', 1), (2, 'APROBAR CON CONDICIONES', 1), (3, 'RECHAZAR', 1);
INSERT OR IGNORE INTO [Morosidad] ([IdMorosidad], [Descripcion], [Estado]) VALUES
  ('mo1', 'SIN ATRASOS', 1), ('mo2', 'ATRASOS HASTA 30 DIAS', 1), ('mo3', 'ATRASOS MAYORES A 30 DIAS', 1);
INSERT OR IGNORE INTO [CapacidadPago] ([IdCapacidadPago], [Descripcion], [Estado]) VALUES
  ('cp1', 'NIVEL 1', 1), ('cp2', 'NIVEL 2', 1), ('cp3', 'NIVEL 3', 1), ('cp4', 'NIVEL 4', 1);
INSERT OR IGNORE INTO [CategoriaRiesgo] ([IdCategoriaRiesgo], [IdMorosidad], [IdComportamientoPagoHistorico], [IdCapacidadPago]) VALUES
  ('A1', 'mo1', 'ph1', 'cp1'), ('A2', 'mo1', 'ph1', 'cp2'), ('B1', 'mo1', 'ph1', 'cp3'), ('B2', 'mo1', 'ph1', 'cp4'),
  ('C1', 'mo2', 'ph1', 'cp4'), ('C2', 'mo3', 'ph1', 'cp4'), ('D', 'mo3', 'ph2', 'cp4'), ('E', 'mo3', 'ph3', 'cp4');
-- [8/9] issue 9, P10-P11: the insurance lines (TipoRubroSeguro descriptions as CotizacionAPI matches them) of each insurer
-- (1 INS, 2 MAPFRE, 4 DS) and one agent each, the auto coverages of the MAPFRE form, the identification document types
-- the forms mark by client type (ids of Commons/EnumTipoIdentificacion.cs) and the vehicle catalogues of the insurance page.
INSERT OR IGNORE INTO [TipoRubroSeguro] ([IdTipoRubroSeguro], [Descripcion], [Estado], [Requerido]) VALUES
  (1, 'VIDA', 1, 1), (2, 'DESEMPLEO', 1, 0), (3, 'AUTO', 1, 1);
INSERT OR IGNORE INTO [RubroSeguro] ([IdRubroSeguro], [IdAseguradora], [IdTipoRubroSeguro], [Rubro], [Descripcion], [Default], [Estado]) VALUES
  (1, 1, 1, 'VIDA', 'VIDA INS', 1, 1), (2, 1, 2, 'DESEMPLEO', 'DESEMPLEO INS', 1, 1), (3, 1, 3, 'AUTO', 'AUTO INS', 0, 1),
  (4, 2, 3, 'AUTO', 'AUTO MAPFRE', 1, 1), (5, 4, 1, 'VIDA', 'VIDA DS', 0, 1), (6, 4, 2, 'DESEMPLEO', 'DESEMPLEO DS', 0, 1);
INSERT OR IGNORE INTO [AgenteSeguro] ([IdAgenteSeguro], [IdAseguradora], [NombreCompleto], [Email], [Telefono], [Direccion], [NumLicencia], [Estado]) VALUES
  (1, 1, 'MARIO SOTO CAMPOS', 'msoto@example.com', '2222-1001', 'SAN JOSE', 'INS-1001', 1),
  (2, 2, 'LAURA MORA ARIAS', 'lmora@example.com', '2222-1002', 'SAN JOSE', 'MAP-2002', 1),
  (3, 4, 'PEDRO ROJAS SALAS', 'projas@example.com', '2222-1003', 'SAN JOSE', 'DS-3003', 1);
INSERT OR IGNORE INTO [SubRubroSeguro] ([IdSubRubroSeguro], [Descripcion], [Estado]) VALUES
  ('RC', 'RESPONSABILIDAD CIVIL', 1), ('E', 'ROBO Y HURTO', 1), ('F', 'RIESGOS ADICIONALES', 1), ('G', 'ASISTENCIA', 1),
  ('Y', 'EXTRATERRITORIALIDAD', 1);
INSERT OR IGNORE INTO [TipoIdentificacion] ([IdTipoIdentificacion], [Descripcion], [CodCobis], [CodBolivar], [Estado]) VALUES
  (1, 'CEDULA DE IDENTIDAD', 'C', 'C', 1), (2, 'RESIDENTE PERMANENTE', 'R', 'R', 1), (3, 'RESIDENTE TEMPORAL', 'T', 'T', 1),
  (4, 'ASILADO POLITICO', 'A', 'A', 1), (5, 'RESIDENTE LIBRE CONDICION', 'L', 'L', 1), (6, 'RENTISTA', 'N', 'N', 1),
  (7, 'REFUGIADO', 'F', 'F', 1), (8, 'PASAPORTE', 'P', 'P', 1), (9, 'CEDULA JURIDICA', 'J', 'J', 1),
  (10, 'JURIDICA EXTRANJERA', 'E', 'E', 1), (11, 'DIMEX', 'D', 'D', 1), (12, 'FRONTERIZO', 'O', 'O', 1),
  (13, 'INDIGENA', 'I', 'I', 1), (14, 'DIPLOMATICO', 'M', 'M', 1);
INSERT OR IGNORE INTO [CarroceriaVehiculo] ([IdCarroceriaVehiculo], [Descripcion], [Estado]) VALUES
  (1, 'SEDAN', 1), (2, 'HATCHBACK', 1), (3, 'TODO TERRENO', 1), (4, 'PICK UP', 1);
INSERT OR IGNORE INTO [CategoriaVehiculo] ([IdCategoriaVehiculo], [Descripcion], [Estado]) VALUES
  (1, 'AUTOMOVIL', 1), (2, 'CARGA LIVIANA', 1);
INSERT OR IGNORE INTO [TipoCombustible] ([IdTipoCombustible], [Descripcion], [Estado]) VALUES
  (1, 'GASOLINA', 1), (2, 'DIESEL', 1), (3, 'ELECTRICO', 1), (4, 'HIBRIDO', 1);
INSERT OR IGNORE INTO [TipoTraccion] ([IdTipoTraccion], [Descripcion], [Estado]) VALUES
  (1, '4X2', 1), (2, '4X4', 1);
INSERT OR IGNORE INTO [TipoTransmision] ([IdTipoTransmision], [Descripcion], [Estado]) VALUES
  (1, 'MANUAL', 1), (2, 'AUTOMATICA', 1);
-- [5/9] issue 6, P4: what the quote reads. Vehicle type 0 is USADO and 1 NUEVO as the code compares them
-- (Commons/EnumTipoVehiculo.cs, DocumentosAPI.ImprimirCotizacion); one programme with its conditions per currency,
-- vehicle type and year (and for staff), each with a fixed first year and a variable rest (the last period's months are
-- cut to the term); the minimum income of the programme (income source AEPR); the auto (INS by vehicle type, value
-- bracket and staff; MAPFRE by body type, two sub-lines), life and unemployment premium parameters; the used-vehicle
-- transfer and pledge scales and the stamp amounts (nemonics as CotizacionAPI reads them); sub-line O of INS breakdowns.
INSERT OR IGNORE INTO [MarcaVehiculo] ([IdMarcaVehiculo], [IdAgenciaVehiculo], [Descripcion], [Estado]) VALUES
  (1, 1, 'TOYOTA', 1), (2, 1, 'HYUNDAI', 1), (3, 2, 'NISSAN', 1);
INSERT OR IGNORE INTO [EstiloVehiculo] ([IdEstiloVehiculo], [Descripcion], [Estado]) VALUES
  (1, 'COROLLA', 1), (2, 'TUCSON', 1), (3, 'FRONTIER', 1);
INSERT OR IGNORE INTO [UsoVehiculo] ([IdUsoVehiculo], [Descripcion], [Estado]) VALUES
  (1, 'PARTICULAR', 1), (2, 'COMERCIAL', 1);
INSERT OR IGNORE INTO [ProgramaCrediticio] ([IdProgramaCrediticio], [Descripcion], [Estado]) VALUES
  (1, 'PRENDARIO VEHICULOS', 1);
INSERT OR IGNORE INTO [ProgramaCrediticioCondiciones] ([IdProgramaCrediticioCondiciones], [IdProgramaCrediticio], [IdCampanna], [IdMoneda], [IdTipoVehiculo], [IdAnnoVehiculo], [IdTipoGracia], [PorcComision], [PorcPrimaMinima], [PorcIngresoMinReq], [PeriodoMesesCredito], [PeriodoMesesGracia], [Promocion], [EsColaborador], [AplicaCompraTasa], [PorcCompraTasa], [Estado]) VALUES
  (1, 1, 1, 0, 1, 2, 3, 2.00, 10.00, 30.00, 84, 3, NULL, 0, 0, 0, 1),
  (2, 1, 1, 0, 0, 1, 0, 2.50, 20.00, 30.00, 72, 0, NULL, 0, 0, 0, 1),
  (3, 1, 1, 1, 1, 2, 0, 2.00, 10.00, 30.00, 84, 0, NULL, 0, 0, 0, 1),
  (4, 1, 1, 1, 0, 1, 0, 2.50, 20.00, 30.00, 72, 0, NULL, 0, 0, 0, 1),
  (5, 1, 1, 0, 1, 2, 0, 1.00, 0.00, 30.00, 84, 0, NULL, 1, 0, 0, 1),
  (6, 1, 1, 0, 0, 1, 0, 1.00, 10.00, 30.00, 72, 0, NULL, 1, 0, 0, 1);
INSERT OR IGNORE INTO [ProgramaCrediticioCondicionesTasa] ([IdProgramaCrediticioCondicionesTasa], [IdProgramaCrediticioCondiciones], [IdTipoTasa], [IdTipoTasaReferencia], [IdPeriodoReajuste], [Periodo], [PlazoMeses], [TasaReferencia], [Spread], [TasaMinima], [Estado]) VALUES
  (1, 1, 1, 1, 'A', 1, 12, 6.00, 4.00, 10.00, 1), (2, 1, 2, 1, 'S', 2, 84, 6.00, 5.00, 10.00, 1),
  (3, 2, 1, 1, 'A', 1, 12, 6.00, 5.00, 11.00, 1), (4, 2, 2, 1, 'S', 2, 72, 6.00, 6.00, 11.00, 1),
  (5, 3, 1, 2, 'A', 1, 12, 3.00, 4.00, 7.00, 1), (6, 3, 2, 2, 'T', 2, 84, 3.00, 5.00, 7.00, 1),
  (7, 4, 1, 2, 'A', 1, 12, 3.00, 5.00, 8.00, 1), (8, 4, 2, 2, 'T', 2, 72, 3.00, 6.00, 8.00, 1),
  (9, 5, 1, 1, 'A', 1, 12, 6.00, 2.00, 8.00, 1), (10, 5, 2, 1, 'S', 2, 84, 6.00, 3.00, 8.00, 1),
  (11, 6, 1, 1, 'A', 1, 12, 6.00, 3.00, 9.00, 1), (12, 6, 2, 1, 'S', 2, 72, 6.00, 4.00, 9.00, 1);
INSERT OR IGNORE INTO [IngresoRequerido] ([IdProgramaCrediticio], [IdProgramaCrediticioCondiciones], [IdMoneda], [IdFuenteIngreso], [IngresoMinColones], [PorcMultiplicadorCol], [PorcMultiplicadorDol], [Estado]) VALUES
  (1, 1, 0, 'AEPR', 300000.00, 30.00, 30.00, 1);
INSERT OR IGNORE INTO [ParamCalculoSeguro] ([IdParamCalculoSeguro], [IdAseguradora], [IdTipoVehiculo], [IdMoneda], [IdRubroSeguro], [IdFuenteIngreso], [EsColaborador], [PorcSeguro], [PorcValActualVeh], [MontoValActualVeh], [PorcDesempleoA], [PorcDesempleoB], [Estado], [ModoCalculo], [IdSubRubroSeguro], [IdCarroceriaVehiculo], [PorcDescuento], [PorcIVA], [PorcRecFraccionado], [PorcSeguro2], [PorcSeguro3], [UG]) VALUES
  (1, 1, 1, 0, 3, NULL, 0, 3.5, 100, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (2, 1, 1, 0, 3, NULL, 1, 3.0, 100, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (3, 1, 1, 1, 3, NULL, 0, 3.5, 100, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (4, 1, 0, 0, 3, NULL, 0, 4.0, 90, 10000000, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (5, 1, 0, 0, 3, NULL, 0, 4.5, 85, 999999999, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (6, 1, 0, 0, 3, NULL, 1, 3.5, 90, 10000000, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (7, 1, 0, 0, 3, NULL, 1, 4.0, 85, 999999999, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (8, 1, 0, 1, 3, NULL, 0, 4.0, 90, 20000, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (9, 1, 0, 1, 3, NULL, 0, 4.5, 85, 9999999, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (10, 2, NULL, 0, 4, NULL, NULL, NULL, NULL, 120000, NULL, NULL, 1, 1, 'RC', 1, 0, 13, 5, NULL, NULL, NULL),
  (11, 2, NULL, 0, 4, NULL, NULL, 2.0, 100, NULL, NULL, NULL, 1, 2, 'E', 1, 5, 13, 5, NULL, NULL, NULL),
  (12, 2, NULL, 0, 4, NULL, NULL, NULL, NULL, 110000, NULL, NULL, 1, 1, 'RC', 2, 0, 13, 5, NULL, NULL, NULL),
  (13, 2, NULL, 0, 4, NULL, NULL, 2.0, 100, NULL, NULL, NULL, 1, 2, 'E', 2, 5, 13, 5, NULL, NULL, NULL),
  (14, 2, NULL, 0, 4, NULL, NULL, NULL, NULL, 140000, NULL, NULL, 1, 1, 'RC', 3, 0, 13, 5, NULL, NULL, NULL),
  (15, 2, NULL, 0, 4, NULL, NULL, 2.2, 100, NULL, NULL, NULL, 1, 2, 'E', 3, 5, 13, 5, NULL, NULL, NULL),
  (16, 2, NULL, 0, 4, NULL, NULL, NULL, NULL, 150000, NULL, NULL, 1, 1, 'RC', 4, 0, 13, 5, NULL, NULL, NULL),
  (17, 2, NULL, 0, 4, NULL, NULL, 2.4, 100, NULL, NULL, NULL, 1, 2, 'E', 4, 5, 13, 5, NULL, NULL, NULL),
  (18, 2, NULL, 1, 4, NULL, NULL, NULL, NULL, 220, NULL, NULL, 1, 1, 'RC', 1, 0, 13, 5, NULL, NULL, NULL),
  (19, 2, NULL, 1, 4, NULL, NULL, 2.0, 100, NULL, NULL, NULL, 1, 2, 'E', 1, 5, 13, 5, NULL, NULL, NULL),
  (20, 2, NULL, 1, 4, NULL, NULL, NULL, NULL, 200, NULL, NULL, 1, 1, 'RC', 2, 0, 13, 5, NULL, NULL, NULL),
  (21, 2, NULL, 1, 4, NULL, NULL, 2.0, 100, NULL, NULL, NULL, 1, 2, 'E', 2, 5, 13, 5, NULL, NULL, NULL),
  (22, 2, NULL, 1, 4, NULL, NULL, NULL, NULL, 260, NULL, NULL, 1, 1, 'RC', 3, 0, 13, 5, NULL, NULL, NULL),
  (23, 2, NULL, 1, 4, NULL, NULL, 2.2, 100, NULL, NULL, NULL, 1, 2, 'E', 3, 5, 13, 5, NULL, NULL, NULL),
  (24, 2, NULL, 1, 4, NULL, NULL, NULL, NULL, 280, NULL, NULL, 1, 1, 'RC', 4, 0, 13, 5, NULL, NULL, NULL),
  (25, 2, NULL, 1, 4, NULL, NULL, 2.4, 100, NULL, NULL, NULL, 1, 2, 'E', 4, 5, 13, 5, NULL, NULL, NULL),
  (26, 1, NULL, NULL, 1, NULL, NULL, 0.05, NULL, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (27, 4, NULL, NULL, 5, NULL, NULL, 0.045, NULL, NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, 0, 0, 0),
  (28, 1, NULL, NULL, 2, NULL, NULL, 4.0, NULL, NULL, 0, 0, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
  (29, 4, NULL, NULL, 6, NULL, NULL, 3.5, NULL, NULL, 0, 0, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT OR IGNORE INTO [ParamDeduccionFormalizaPrenda] ([IdParamDeduccion], [IdTipoDeduccion], [Descripcion], [IdTipoVehiculo], [Monto], [Porcentaje], [Estado]) VALUES
  (1, 1, 'TRASPASO HASTA 5 MILLONES', 0, 5000000.00, 1.00, 1), (2, 1, 'TRASPASO MAS DE 5 MILLONES', 0, 999999999.00, 1.50, 1),
  (3, 2, 'PRENDA HASTA 5 MILLONES', 0, 5000000.00, 0.50, 1), (4, 2, 'PRENDA MAS DE 5 MILLONES', 0, 999999999.00, 0.75, 1);
INSERT OR IGNORE INTO [ParamDeduccionFormalizaPrendaTimbre] ([IdParamTimbre], [Descripcion], [TipoCalculo], [Nemonico], [Monto], [Porcentaje], [Estado]) VALUES
  (1, 'TIMBRE ARCHIVO NACIONAL', 'M', 'TAN', 25.00, 0, 1), (2, 'TIMBRE COLEGIO DE ABOGADOS', 'M', 'TCA', 250.00, 0, 1),
  (3, 'TIMBRE CRUZ ROJA', 'M', 'TCR', 100.00, 0, 1), (4, 'TIMBRE FISCAL', 'M', 'TFI', 125.00, 0, 1),
  (5, 'TIMBRE PARQUES NACIONALES', 'M', 'TPN', 300.00, 0, 1), (6, 'IMPUESTO DE TRASPASO', 'P', 'ITR', 0, 2.50, 1),
  (7, 'TIMBRE AGRARIO', 'P', 'TAG', 0, 0.50, 1), (8, 'TIMBRE REGISTRO NACIONAL', 'P', 'TRN', 0, 0.60, 1);
INSERT OR IGNORE INTO [SubRubroSeguro] ([IdSubRubroSeguro], [Descripcion], [Estado]) VALUES ('O', 'PRIMA TOTAL', 1);

-- Seed rows of the Prendario database: the smallest set of catalogue and process rows the programs read.
INSERT INTO [Moneda] ([IdMoneda], [Descripcion], [Simbolo], [Nemonico], [DefaultLocal], [DefaultExtranjera], [DefaultCredito], [Estado]) VALUES
  (0, 'COLONES', '¢', 'CRC', 1, 0, 1, 1),
  (1, 'DOLARES', '$', 'USD', 0, 1, 0, 1);
INSERT INTO [TipoSolicitante] ([IdTipoSolicitante], [Descripcion], [Estado]) VALUES
  (1, 'DEUDOR', 1), (2, 'CODEUDOR', 1), (3, 'FIADOR', 1), (4, 'FIADOR JURIDICO', 1),
  (5, 'ASEGURADO DEUDOR', 1), (6, 'ASEGURADO CODEUDOR', 1), (7, 'ASEGURADO OTRO', 1);
-- 001 ModuloMantenimiento: the catalogue menu (Vista is the page, Controller/Action) and the rows its drop-down lists offer.
INSERT INTO [MantenimientoCatalogos] ([Catalogo], [Vista], [Estado]) VALUES
  ('Agentes de seguros', 'AgenteSeguro/AgenteSeguro', 1),
  ('Años de vehículo', 'AnnoVehiculo/AnnoVehiculo', 1),
  ('Campañas', 'Campanna/Campanna', 1),
  ('Carrocerías de vehículo', 'CarroceriaVehiculo/CarroceriaVehiculo', 1),
  ('Categorías de vehículo', 'CategoriaVehiculo/CategoriaVehiculo', 1),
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
  (1, 'NUEVO', 1), (2, 'USADO', 1);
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
  (1, 'TBP', 'TASA BASICA PASIVA', 1), (2, 'LIBOR', 'LIBOR', 1);
INSERT INTO [PeriodoReajuste] ([IdPeriodoReajuste], [Descripcion], [Estado]) VALUES
  ('A', 'ANUAL', 1), ('M', 'MENSUAL', 1), ('S', 'SEMESTRAL', 1), ('T', 'TRIMESTRAL', 1);

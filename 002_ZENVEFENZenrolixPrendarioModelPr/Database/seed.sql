-- Seed rows of the Prendario database: the smallest set of catalogue and process rows the programs read.
INSERT INTO [Moneda] ([IdMoneda], [Descripcion], [Simbolo], [Nemonico], [DefaultLocal], [DefaultExtranjera], [DefaultCredito], [Estado]) VALUES
  (1, 'COLONES', '¢', 'CRC', 1, 0, 1, 1),
  (2, 'DOLARES', '$', 'USD', 0, 1, 0, 1);
INSERT INTO [TipoSolicitante] ([IdTipoSolicitante], [Descripcion], [Estado]) VALUES
  (1, 'DEUDOR', 1), (2, 'CODEUDOR', 1), (3, 'FIADOR', 1), (4, 'FIADOR JURIDICO', 1),
  (5, 'ASEGURADO DEUDOR', 1), (6, 'ASEGURADO CODEUDOR', 1), (7, 'ASEGURADO OTRO', 1);

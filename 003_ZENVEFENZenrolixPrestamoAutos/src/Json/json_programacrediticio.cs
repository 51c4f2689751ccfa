/*
 * Extends the credit program conditions model with display descriptions. Rate conditions nest as
 * JsonProgramaCrediticioCondicionesTasa, which adds rate type, reference rate and adjustment
 * period descriptions plus a nullable final interest rate.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonProgramaCrediticio : ProgramaCrediticioCondiciones
    {
        public string Descripcion { get; set; }
        public string DescripcionCampanna { get; set; }
        public string DescripcionMoneda { get; set; }
        public string DescripcionTipoVehiculo { get; set; }

		public string DescripcionAnnoVehiculo { get; set; }
        
        public string EnunciadoCondiciones { get; set; }

        /// <summary>
        /// Declared virtual and left uninitialized, so the list is null until assigned.
        /// </summary>
        public virtual List<JsonProgramaCrediticioCondicionesTasa> ProgramaCrediticioCondicionesTasaAdapted { get; set; }
        
	}

    

    public class JsonProgramaCrediticioCondicionesTasa:ProgramaCrediticioCondicionesTasa
	{
        public string DescripcionTipoTasa { get; set; }

		public string DescripcionTipoTasaReferencia { get; set; }

		public string DescripcionPeriodoReajuste { get; set; }

		public decimal? TasaInteresFinal { get; set; }
	}
}
